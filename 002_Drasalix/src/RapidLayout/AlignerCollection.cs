using System;
using System.Collections.Generic;
using System.Collections;

using drasalix.helix.core;
using drasalix.helix.net;

namespace Drasalix.RapidLayout
{
    public class AlignerCollection : CollectionBase
    {
        /// <summary>
        /// Must be set through SetPanel before any change to the collection, because the change
        /// hooks raise panel events through it.
        /// </summary>
        RapidLayoutPanel panel;

        public void SetPanel(RapidLayoutPanel panel)
        {
            this.panel = panel;
        }

        /// <summary>
        /// Removed is raised for each aligner in OnClear, before the list is emptied; unlike
        /// GuideCollection there is no Removing event.
        /// </summary>
        protected override void OnClear()
        {
            foreach (Aligner aligner in this)
            {
                panel.FireAlignerRemoved(aligner);
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            panel.FireAlignerAdded((Aligner)value);
        }
        
        protected override void OnRemoveComplete(int index, Object value)
        {
            panel.FireAlignerRemoved((Aligner)value);
        }

        /// <summary>
        /// A set at an index is reported to the panel as the removal of the old aligner followed by
        /// the addition of the new one.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            panel.FireAlignerRemoved((Aligner)oldValue);
            panel.FireAlignerAdded((Aligner)newValue);
        }

        // This will add an aligner to the collection of Aligners and return its index
        public int Add(Aligner aligner)
        {
            int index = List.Add(aligner);
            return index;
        }
        

        // This method is used if you want to find the index of an aligner within the collection.
        public int IndexOf(Aligner aligner)
        {
            return List.IndexOf(aligner);
        }


        // Inserts an aligner at the specified index.
        public void Insert(int index, Aligner aligner)
        {
            List.Insert(index, aligner);
        }


        // Used when you want to remove an aligner from the collection
        public void Remove(Aligner aligner)
        {
            List.Remove(aligner);
        }

        // This method can be used if you need to check if an aligner exists in the collection
        public bool Contains(Aligner aligner)
        {
            return List.Contains(aligner);
        }
    }
}
