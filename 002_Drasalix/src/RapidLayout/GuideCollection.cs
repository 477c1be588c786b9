using System;
using System.Collections.Generic;
using System.Collections;

using drasalix.helix.core;
using drasalix.helix.net;

namespace Drasalix.RapidLayout
{
    // This will be a collection for our guides (horizontal and vertical) for the panel.
    public class GuideCollection : CollectionBase
    {
        /// <summary>
        /// Must be set through SetPanel before any change to the collection, because every change
        /// hook raises panel events with no null check.
        /// </summary>
        RapidLayoutPanel panel;

        private ArrayList clearList;

        internal void SetPanel(RapidLayoutPanel panel)
        {
            this.panel = panel;
            foreach (Guide guide in List)
            {
                guide.SetPanel(panel);
            }
        }
   
        /// <summary>
        /// The guides are copied before the list is emptied, so that OnClearComplete can still
        /// raise a Removed event for each one.
        /// </summary>
        protected override void OnClear()
        {
            clearList = new ArrayList();
            foreach (Guide guide in this)
            {
                clearList.Add(guide);
                panel.FireGuideRemoving(guide);
            }
        } 

        protected override void OnClearComplete()
        {
            foreach (Guide guide in clearList)
            {
                panel.FireGuideRemoved(guide);
            }
            clearList = null;
        }

        protected override void OnInsertComplete(int index, object value)
        {
            panel.FireGuideAdded((Guide)value);
        }
        
        /// <summary>
        /// Remove(Guide) raises Removing itself, but a removal by index (RemoveAt) reaches only
        /// this hook, so it raises Removed without Removing.
        /// </summary>
        protected override void OnRemoveComplete(int index, Object value)
        {
            panel.FireGuideRemoved((Guide)value);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            panel.FireGuideRemoved((Guide)oldValue);
            panel.FireGuideAdded((Guide)newValue);
        }

        // This will add a guide to the collection of Guides and return its index
        public int Add(Guide guide)
        {
            int index = List.Add(guide);
            return index;
        }
        

        // This method is used if you want to find the index of a guide within the collection.
        public int IndexOf(Guide guide)
        {
            return List.IndexOf(guide);
        }


        // Inserts a guide at the specified index.
        public void Insert(int index, Guide guide)
        {
            List.Insert(index, guide);
        }


        // Used when you want to remove a guide from the collection
        public void Remove(Guide guide)
        {
            panel.FireGuideRemoving(guide);
            List.Remove(guide);
        }

        // This method can be used if you need to check if a guide exists in the collection
        public bool Contains(Guide guide)
        {
            return List.Contains(guide);
        }
    }
}
