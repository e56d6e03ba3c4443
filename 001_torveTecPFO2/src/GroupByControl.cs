using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Group by selector
    /// </summary>
    public class GroupByControl : UserControl
    {
        /// <summary>
        /// Designer container
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Description of group by
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Grouping field list
        /// </summary>
        private System.Windows.Forms.ComboBox cbGroup;


        /// <summary>
        /// Current index of grouping field
        /// </summary>
        internal int GroupIndex
        {
            get
            {
                return this.cbGroup.SelectedIndex;
            }
            set
            {
                this.cbGroup.SelectedIndex = value;
            }
        }
        /// <summary>
        /// Combo box with all items
        /// </summary>
        internal ComboBox GroupCombo
        {
            get
            {
                return this.cbGroup;
            }
        }

        /// <summary>
        /// Enable and disable
        /// </summary>
        internal bool Active
        {
            set
            {
                // Hidden and disabled together, so a hidden selector never takes input.
                this.Visible = this.Enabled = value;
            }
        }

        /// <summary>
        /// CTOR as indiciated
        /// </summary>
        public GroupByControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Current index of grouping field in string type
        /// </summary>
        internal string GetGroupText()
        {
            // Index as text, -1 when nothing is selected; SetGroupIndexFromText reads it back.
            return this.GroupIndex.ToString();
        }
        /// <summary>
        /// Setting the combobox to given group by field
        /// </summary>
        /// <param name="index">
        /// Index of group by column to be set
        /// </param>
        internal void SetGroupIndexFromText(string index)
        {
            int count;
            // A count beyond the list, or -1 parsed from a saved value, must still be a valid
            // SelectedIndex or the setter throws.
            int.TryParse(index, out count);     // Zero when the text is not a number
            this.GroupIndex = Math.Min(count, this.cbGroup.Items.Count - 1);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbGroup = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Group By";
            // 
            // cbGroup
            // 
            this.cbGroup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroup.FormattingEnabled = true;
            this.cbGroup.Location = new System.Drawing.Point(65, 8);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(84, 21);
            this.cbGroup.TabIndex = 1;
            // 
            // RptGroupBy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbGroup);
            this.Controls.Add(this.label1);
            this.Name = "RptGroupBy";
            this.Size = new System.Drawing.Size(158, 36);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
