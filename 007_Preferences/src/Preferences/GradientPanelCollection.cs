/*
 * Holds the option pages of one PreferencesControl. As each page is added or inserted, it is
 * parented into the owner's page area, docked to fill, and given the owner reference that its help
 * text relies on. List membership and membership in the owner's controls are tracked separately:
 * only the insert hook touches the controls.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Preferences
{
    /// <summary>
    /// A strongly-typed collection of <see cref="GradientPanel"/> objects.
    /// </summary>
    public class GradientPanelCollection:CollectionBase 

    {



        #region Properties
        PreferencesControl owner;

        #endregion

        #region Constructor
        public GradientPanelCollection(PreferencesControl owner)
        { 
            this.owner = owner;}
        #endregion


 
        public GradientPanel this[int index]
        {
            get { return (GradientPanel)List[index]; }
            set { List[index] = value; }
        }


        public int AddPage(GradientPanel value)
        {
            int returnValue = List.Add(value);
            return returnValue;
        }
        public void AddRange(GradientPanel[] value)

        {

            foreach (GradientPanel item in value)
            {
                this.AddPage(item);
            }

        }


        public int IndexOfPage(GradientPanel value)
        {
            return List.IndexOf(value);
        }


        public void InsertPage(int index, GradientPanel page)
        {
            List.Insert(index, page);
        }

        public void RemovePage(GradientPanel value)
        {

            List.Remove(value);
        }
        public bool ContainsPage(GradientPanel value)
        {
          return   List.Contains(value);
        }

        #region "on Before"

        /// <summary>
        /// Runs after Add and Insert. The Contains check keeps a page that is already parented from
        /// being added twice, and only then are Owner and Dock set. Assigning through the indexer
        /// goes through CollectionBase's set path, not this hook.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            if (value is GradientPanel)
            {
                GradientPanel page = (GradientPanel)value;
                if (!owner.PnlUp.Controls.Contains(page))
                {
                    owner.PnlUp.Controls.Add(page);
                    page.Owner = owner;
                    page.Dock = DockStyle.Fill;
                }
            }
        }

        #endregion


 
}

}
