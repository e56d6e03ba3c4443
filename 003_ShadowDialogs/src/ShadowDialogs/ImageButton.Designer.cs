using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Design;
using MapiMail;

namespace ShadowDialogs
{
    [System.ComponentModel.Designer(typeof(ImageButton.ImageButtonDesigner))]
    public class ImageButton : Button
    {
        private System.Drawing.Drawing2D.GraphicsPath borderPath;
        private System.Drawing.Drawing2D.GraphicsPath regionPath;
        private System.Drawing.Pen borderPen;
        private Borders.BorderEdges edgeMask = Borders.BorderEdges.All;
        private int cornerRadius = 8;
        private bool isMouseOver;
        private int hoverImageIndex = -1;

        private System.Drawing.SolidBrush fillBrush;
        private System.Drawing.StringFormat textFormat;
        private System.Drawing.Image currentImage;
        private ImageList cachedImageList;
        private int cachedImageIndex = -1;
        private Rectangle imageBounds;
        private Rectangle textBounds;
        private bool useGrayscale;
        private ImageAttributes disabledAttributes;
        private ImageAttributes normalAttributes;
        private int savedImageIndex = -1;
        private bool showFocusRect = true;
        private System.ComponentModel.IContainer components;
        private Color baseColor = SystemColors.ControlLight;

        public ImageButton()
            : base()
        {
            InitializeComponent();
            this.InitializeImageAttributes();
            this.UseVisualStyleBackColor = false;
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderColor = Color.Silver;
            this.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        }

        public int GetHoverImageIndex()
        {
            return this.hoverImageIndex;
        }

        public void SetHoverImageIndex(int value)
        {
            this.hoverImageIndex = value;
        }

        public Borders.BorderEdges GetEdgeMask()
        {
            return this.edgeMask;
        }

        public void SetEdgeMask(Borders.BorderEdges value)
        {
            this.edgeMask = value;
            System.Drawing.Drawing2D.GraphicsPath oldPath = null;
            this.BorderPath = oldPath;
            this.RegionPath = oldPath;
            this.Invalidate();
        }

        public int GetCornerRadius()
        {
            return this.cornerRadius;
        }

        public void SetCornerRadius(int value)
        {
            this.cornerRadius = value;
            System.Drawing.Drawing2D.GraphicsPath oldPath = null;
            this.BorderPath = oldPath;
            this.RegionPath = oldPath;
            this.Invalidate();
        }

        public bool GetUseGrayscale()
        {
            return this.useGrayscale;
        }

        public void SetUseGrayscale(bool value)
        {
            this.useGrayscale = value;
        }

        public System.Drawing.Color GetBaseColor()
        {
            return this.baseColor;
        }

        public void SetBaseColor(System.Drawing.Color value)
        {
            this.baseColor = value;
        }

        public bool GetShowFocusRect()
        {
            return this.showFocusRect;
        }

        public void SetShowFocusRect(bool value)
        {
            this.showFocusRect = value;
        }

        private System.Drawing.Rectangle ImageBounds
        {
            get { return this.imageBounds; }
            set { this.imageBounds = value; }
        }

        private System.Drawing.Rectangle TextBounds
        {
            get { return this.textBounds; }
            set { this.textBounds = value; }
        }

        private System.Drawing.Drawing2D.GraphicsPath RegionPath
        {
            get
            {
                if (regionPath == null)
                {
                    regionPath = ColorCycling.RoundedPathBuilder.CreateRoundedPathWithCorners(this.ClientRectangle, this.GetCornerRadius(), 0, this.GetEdgeMask());
                }

                return regionPath;
            }

            set
            {
                regionPath = value;
            }
        }

        private System.Drawing.Drawing2D.GraphicsPath BorderPath
        {
            get
            {
                if (borderPath == null)
                {
                    Rectangle rect = this.ClientRectangle;
                    rect.Width -= 1;
                    rect.Height -= 1;

                    borderPath = ColorCycling.RoundedPathBuilder.CreateRoundedPathWithCorners(rect, this.GetCornerRadius(), 1, this.GetEdgeMask());
                }

                return borderPath;
            }

            set
            {
                borderPath = value;
            }
        }

        private System.Drawing.Pen BorderPen
        {
            get
            {
                if (borderPen == null)
                {
                    borderPen = new System.Drawing.Pen(this.FlatAppearance.BorderColor);
                }

                return borderPen;
            }

            set
            {
                borderPen = value;
            }
        }

        private System.Drawing.SolidBrush FillBrush
        {
            get
            {
                if (fillBrush == null)
                {
                    fillBrush = new SolidBrush(this.BackColor);
                }

                return fillBrush;
            }

            set
            {
                fillBrush = value;
            }
        }

        private System.Drawing.StringFormat TextFormat
        {
            get
            {
                if (textFormat == null)
                {
                    textFormat = new StringFormat();
                }
                textFormat.LineAlignment = StringAlignment.Center;
                textFormat.HotkeyPrefix = HotkeyPrefix.Show;

                return textFormat;
            }

            set
            {
                textFormat = value;
            }
        }

        private System.Drawing.Image CurrentImage
        {
            get
            {
                if (this.Image != null)
                {
                    ReleaseCachedListImage();
                    currentImage = this.Image;
                }
                else if (this.ImageList != null && this.ImageIndex != -1)
                {
                    if (cachedImageList != this.ImageList || cachedImageIndex != this.ImageIndex)
                    {
                        ReleaseCachedListImage();
                        currentImage = this.ImageList.Images[this.ImageIndex];
                        cachedImageList = this.ImageList;
                        cachedImageIndex = this.ImageIndex;
                    }
                }
                else
                {
                    ReleaseCachedListImage();
                }

                return currentImage;
            }
        }

        private void ReleaseCachedListImage()
        {
            if (cachedImageList != null && currentImage != null)
            {
                currentImage.Dispose();
            }
            currentImage = null;
            cachedImageList = null;
            cachedImageIndex = -1;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseOver = true;
            savedImageIndex = this.ImageIndex;
            this.ImageIndex = this.GetHoverImageIndex();
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseOver = false;
            this.ImageIndex = savedImageIndex;
            this.Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            System.Drawing.Drawing2D.GraphicsPath oldPath = null;
            this.BorderPath = oldPath;
            this.RegionPath = oldPath;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.CalculateLayout(e.Graphics);

            e.Graphics.SmoothingMode =
                System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            this.Region = new Region(this.RegionPath);

            this.FillBrush.Color = this.BackColor;

            e.Graphics.FillRegion(this.FillBrush, this.Region);

            if (!this.Enabled)
            {
                if (this.GetBaseColor() == Color.Empty)
                {
                    this.FillBrush.Color = ColorHelper.AdjustBrightness(this.GetBaseColor(), -0.3f);
                }
                else
                {
                    this.FillBrush.Color = this.GetBaseColor();
                }
            }
            else
            {
                this.FillBrush.Color = this.BackColor;
            }

            if (this.isMouseOver)
            {
                this.FillBrush.Color = this.FlatAppearance.MouseOverBackColor;
                e.Graphics.FillPath(this.FillBrush, this.BorderPath);
            }

            ImageAttributes attr;

            if (this.CurrentImage != null)
            {
                if (!this.Enabled || (!this.isMouseOver && this.GetUseGrayscale()))
                {
                    attr = this.disabledAttributes;
                }
                else
                {
                    attr = this.normalAttributes;
                }
                e.Graphics.DrawImage(this.CurrentImage, this.ImageBounds, 0, 0,
                                     this.CurrentImage.Width, this.CurrentImage.Height,
                                     GraphicsUnit.Pixel, attr);
            }

            this.FillBrush.Color = this.Enabled ? this.ForeColor : SystemColors.GrayText;
            if (this.Text.Length != 0)
            {
                e.Graphics.DrawString(this.Text, this.Font, this.FillBrush, this.TextBounds, this.TextFormat);
            }

            if (this.FlatAppearance.BorderSize != 0)
            {
                this.BorderPen.Width = this.FlatAppearance.BorderSize;
                this.BorderPen.Color = this.FlatAppearance.BorderColor;
                e.Graphics.DrawPath(this.BorderPen, this.BorderPath);
            }

            if (this.Focused && this.GetShowFocusRect())
            {
                Rectangle rect = this.TextBounds;
                ControlPaint.DrawFocusRectangle(e.Graphics, rect);
            }
        }

        private void CalculateLayout(Graphics graphics)
        {
            if (this.Image != null
                || (this.ImageList != null && this.ImageIndex != -1))
            {
                this.ImageBounds = this.CalculateBounds(graphics, true);
            }

            if (this.Text.Length != 0)
            {
                this.TextBounds = this.CalculateBounds(graphics, false);
            }
            else
            {
                Rectangle rect = this.ClientRectangle;
                rect.Inflate(-3, -3);
                this.TextBounds = rect;
            }
        }

        private System.Drawing.Rectangle CalculateBounds(System.Drawing.Graphics graphics, bool isImage)
        {
            Rectangle rect = Rectangle.Empty;

            int margin = 3;
            int left = margin + this.Padding.Left;
            int top = margin + this.Padding.Top;
            int right = 0, bottom = 0;
            int center = 0, middle = 0;

            if (isImage)
            {
                right = this.Width - this.CurrentImage.Width - margin - this.Padding.Right;
                bottom = this.Height - this.CurrentImage.Height - margin - this.Padding.Bottom;
                center = (this.Width - this.CurrentImage.Width) / 2;
                middle = (this.Height - this.CurrentImage.Height) / 2;

                rect.Width = this.CurrentImage.Width;
                rect.Height = this.CurrentImage.Height;
            }
            else
            {
                SizeF size = graphics.MeasureString(this.Text, this.Font, this.Width, this.TextFormat);

                rect.Width = (int)size.Width + 5;
                rect.Height = (int)size.Height;

                right = this.Width - rect.Width - margin - this.Padding.Right;
                bottom = this.Height - rect.Height - margin - this.Padding.Bottom;
                center = (this.Width - rect.Width) / 2;
                middle = (this.Height - rect.Height) / 2;
            }

            ContentAlignment value = isImage ? this.ImageAlign : this.TextAlign;
            switch (value)
            {
                case ContentAlignment.BottomCenter:
                    rect.X = center;
                    rect.Y = bottom;
                    this.TextFormat.Alignment = StringAlignment.Center;
                    break;

                case ContentAlignment.BottomLeft:
                    rect.X = left;
                    rect.Y = bottom;
                    this.TextFormat.Alignment = StringAlignment.Near;
                    break;

                case ContentAlignment.BottomRight:
                    rect.X = right;
                    rect.Y = bottom;
                    this.TextFormat.Alignment = StringAlignment.Far;
                    break;

                case ContentAlignment.MiddleCenter:
                    rect.X = center;
                    rect.Y = middle;
                    this.TextFormat.Alignment = StringAlignment.Center;
                    break;

                case ContentAlignment.MiddleLeft:
                    rect.X = left;
                    rect.Y = middle;
                    this.TextFormat.Alignment = StringAlignment.Near;
                    break;

                case ContentAlignment.MiddleRight:
                    rect.X = right;
                    rect.Y = middle;
                    this.TextFormat.Alignment = StringAlignment.Far;
                    break;

                case ContentAlignment.TopCenter:
                    rect.X = center;
                    rect.Y = top;
                    this.TextFormat.Alignment = StringAlignment.Center;
                    break;

                case ContentAlignment.TopLeft:
                    rect.X = left;
                    rect.Y = top;
                    this.TextFormat.Alignment = StringAlignment.Near;
                    break;

                case ContentAlignment.TopRight:
                    rect.X = right;
                    rect.Y = top;
                    this.TextFormat.Alignment = StringAlignment.Far;
                    break;
            }

            return rect;
        }

        protected virtual void InitializeImageAttributes()
        {
            ColorMatrix colMore = new ColorMatrix();
            normalAttributes = new ImageAttributes();
            normalAttributes.SetColorMatrix(colMore, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            ColorMatrix colDisa = new ColorMatrix();
            colDisa.Matrix00 = 1.0f / 3.0f;
            colDisa.Matrix01 = 1.0f / 3.0f;
            colDisa.Matrix02 = 1.0f / 3.0f;

            colDisa.Matrix10 = 1.0f / 3.0f;
            colDisa.Matrix11 = 1.0f / 3.0f;
            colDisa.Matrix12 = 1.0f / 3.0f;

            colDisa.Matrix20 = 1.0f / 3.0f;
            colDisa.Matrix21 = 1.0f / 3.0f;
            colDisa.Matrix22 = 1.0f / 3.0f;

            colDisa.Matrix33 = 0.5f;
            disabledAttributes = new ImageAttributes();
            disabledAttributes.SetColorMatrix(colDisa, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseCachedListImage();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public class ImageButtonDesigner : System.Windows.Forms.Design.ControlDesigner
        {

            protected override void PreFilterProperties(System.Collections.IDictionary properties)
            {
                base.PreFilterProperties(properties);

                properties.Remove("BackgroundImage");
                properties.Remove("BackgroundImageLayout");
                properties.Remove("ImageKey");
            }

        }
    }
}
