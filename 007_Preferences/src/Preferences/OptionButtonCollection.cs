/*
 * Keeps the option buttons of one PreferencesControl, places each inserted button into the owner's
 * button panel, then restacks that panel. The list order is the stacking order that LayoutPages
 * uses, so inserting at an index changes a button's position on screen.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Preferences
{
    public class OptionButtonCollection : CollectionBase

    {
        private PreferencesControl owner;
        #region Constructor

        public OptionButtonCollection(PreferencesControl owner)
        {
            this.owner = owner;
        }
        #endregion

       
        public OptionButton this[int index]
        {
            get { return (OptionButton)List[index]; }
            set { List[index] = value; }
        }


        public int AddItem(OptionButton value)
        {
            int returnValue = List.Add(value);
            return returnValue;
        }
        public void AddRange(OptionButton[] value)
        {
            foreach (OptionButton item in value)
            {
                this.AddItem (item );
            }
        }
        public int IndexOfItem(OptionButton value)
        {
            return List.IndexOf(value);
        }


        public void InsertItem(int index, OptionButton item)
        {
            List.Insert(index, item);
        }

        public void RemoveItem(OptionButton value)
        {
            List.Remove(value);
        }

        public bool ContainsItem(OptionButton value)
        {
          return   List.Contains(value);
        }


        #region "on Before"

        /// <summary>
        /// After Add or Insert, a button not yet in PnlDown is parented there and given the owner,
        /// and the layout is rerun. Owner is set so that later clicks and resizes of the button
        /// reach this control.
        /// </summary>
        protected override   void OnInsertComplete(int index, object value)
        {

            base.OnInsertComplete(index, value);
            if (value is OptionButton)
            {
                OptionButton ctrl = (OptionButton)value;
             
                if (!owner.PnlDown .Controls .Contains(ctrl))
                {
                    owner.PnlDown.Controls.Add (ctrl);
                    ctrl.Owner = owner;
                    owner.LayoutPages(); 

                }
            }
        }

        #endregion


    }
}
