/*
 * Vertical resize grip for a DropDownPanel owner: while the left button is held, each mouse move
 * changes the owner's height by 2 px in the direction of travel. The height stays between
 * TotalPreviewHeight and TotalBodyHeight. Moves set the movingUp and movingDown flags, and OnPaint
 * uses and then clears them to fill the arrow for the direction just taken. Arrow outlines show
 * only for directions still possible. Releasing the mouse or losing focus ends the resize, hides
 * the grip and notifies the owner.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using AccountBar = torveTec.PFO2.DropDownPanel;

namespace torveTec.PFO2
{
    public class ResizeHandle : System.Windows.Forms.UserControl
    {
        private IContainer components;
        /// <summary>
        /// Panel being resized; its size limits and colours are read on every move and paint.
        /// </summary>
        private AccountBar owner;
        /// <summary>
        /// Last mouse y seen; only its direction relative to the new y matters, not the distance
        /// moved.
        /// </summary>
        private int lastY;
        private bool movingUp;
        private bool movingDown;
        private GraphicsPath upArrow;
        private GraphicsPath downArrow;
        private SolidBrush arrowBrush;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// The path is built once from the size at first use and cached after that. For example,
        /// Width 20 gives middle 10 and a triangle with its apex 4 px above the bottom edge.
        /// </summary>
        private GraphicsPath DownArrowPath
        {
            get
            {
                if (downArrow == null)
                {
                    downArrow = new GraphicsPath();
                    int middle = Width >> 1;
                    downArrow.AddLine(middle, Height - 4, middle - 4, Height - 9);
                    downArrow.AddLine(middle - 4, Height - 9, middle + 4, Height - 9);
                    downArrow.CloseFigure();
                }
                return downArrow;
            }
        }

        private GraphicsPath UpArrowPath
        {
            get
            {
                if (upArrow == null)
                {
                    upArrow = new GraphicsPath();
                    int middle = Width >> 1;
                    upArrow.AddLine(middle, 1, middle - 4, 6);
                    upArrow.AddLine(middle - 4, 6, middle + 4, 6);
                    upArrow.CloseFigure();
                }
                return upArrow;
            }
        }

        private SolidBrush ArrowBrush
        {
            get
            {
                if (arrowBrush == null)
                {
                    arrowBrush = new SolidBrush(Color.White);
                }
                return arrowBrush;
            }
        }

        public ResizeHandle(AccountBar owner)
        {
            InitializeComponent();
            this.owner = owner;
            // Starts hidden; EndResize hides the grip again once a drag finishes.
            this.Visible = false;

            SetStyle(ControlStyles.UserPaint
                                | ControlStyles.AllPaintingInWmPaint
                                | ControlStyles.OptimizedDoubleBuffer,
                                true);
            Cursor = Cursors.SizeNS;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            EndResize();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Capturing the mouse keeps move and up events coming while the pointer leaves the
            // thin grip during a drag.
            Capture = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            EndResize();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Size s;
                //Move up if need be
                if (e.Y < lastY)
                {
                    movingUp = true;
                    // The height is changed only while it stays within owner.TotalPreviewHeight and owner.TotalBodyHeight; at
                    // a limit the move is ignored but the arrow flag is still set.
                    if (owner.Height > owner.TotalPreviewHeight)
                    {
                        s = owner.Size;
                        s.Height -= 2;
                        owner.Size = s;
                    }
                }

                //Move down if need be
                else if (e.Y > lastY)
                {
                    movingDown = true;
                    if (owner.Height < owner.TotalBodyHeight)
                    {
                        s = owner.Size;
                        s.Height += 2;
                        owner.Size = s;
                    }
                }

                lastY = e.Y;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //Set the BackColor
            BackColor = owner.HoverBorderColor;
            base.OnPaint(e);
            ArrowBrush.Color = owner.BackgroundColor;

            if (owner.Height > owner.TotalPreviewHeight)
            {
                if (movingUp)
                {
                    e.Graphics.FillPath(ArrowBrush, UpArrowPath);
                }
                e.Graphics.DrawPath(Pens.SteelBlue, UpArrowPath);
            }

            if (owner.Height < owner.TotalBodyHeight)
            {
                if (movingDown)
                {
                    e.Graphics.FillPath(ArrowBrush, DownArrowPath);
                }
                e.Graphics.DrawPath(Pens.SteelBlue, DownArrowPath);
            }
            // Clearing the flags means an arrow stays filled only until the next paint, which
            // follows each handled move.
            movingUp = movingDown = false;
        }

        private void EndResize()
        {
            Capture = false;
            Hide();
            owner.Cursor = Cursors.Default;
            // The owner learns the final height only here, once per drag rather than on every
            // step.
            owner.NotifyExpandedHeightChanged();
        }
    }
}
