/*
 * A button tied to one page: clicking it asks its owner to select that page, and resizing it asks
 * the owner to restack all buttons. Page and Owner must both be set for a click to do anything.
 * Owner is filled in when the button is added to an OptionButtonCollection.
 */
using System;
using System.Windows.Forms;
namespace Preferences
{
    public class OptionButton : Button   
    {






        #region "Locales"
        private System.ComponentModel.IContainer components;
        #endregion
 
        #region "Crear"
 
        /// <summary>
        /// disposing code
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        /// <summary>
        /// required by designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
 
        #endregion
 

        GradientPanel page;

        public GradientPanel Page
        {
            get { return this.page; }
            set { this.page = value; }
        }
        PreferencesControl owner;
        public PreferencesControl Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }
        public OptionButton()
        {
            this.InitializeComponent();
        }
        #region "OnClick"
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
           
            if (this.Page != null && this.Owner != null)
                this.Owner.SelectPage (this.Page);

        }

        /// <summary>
        /// Button heights feed the stacking in LayoutPages, so any size change reflows the whole
        /// list.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.Owner != null)
            {
              
                this.Owner.LayoutPages ();
            }
        }
        #endregion

    }
}
