using System;
using System.Collections.Generic;
using System.Collections;

using drasalix.helix.core;
using drasalix.helix.net;

namespace Drasalix.RapidLayout
{
    public class AlignerControlCollection : CollectionBase
    {
        /// <summary>
        /// The owning aligner; SetAligner must be called before any change, since every hook
        /// notifies it.
        /// </summary>
        Aligner aligner;

        public void SetAligner(Aligner aligner)
        {
            this.aligner = aligner;
        }

        public AlignerControl this[int index]
        {
            get { return (AlignerControl)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Clear gives one FireClearComplete for the whole collection, not a ControlRemoved event
        /// for each entry.
        /// </summary>
        protected override void OnClearComplete()
        {
            aligner.FireClearComplete();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            aligner.FireControlAdded((AlignerControl)value);
        }

        protected override void OnRemoveComplete(int index, Object value)
        {
            aligner.FireControlRemoved((AlignerControl)value);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            aligner.FireControlRemoved((AlignerControl)oldValue);
            aligner.FireControlAdded((AlignerControl)newValue);
        }

        // This will wrap a control and add it to the collection, returning its index
        public int Add(System.Windows.Forms.Control control)
        {
            AlignerControl alignerControl = new AlignerControl();
            alignerControl.Control = control;
            int index = List.Add(alignerControl);
            return index;
        }

        // Used when you want to remove a control from the collection
        public void Remove(System.Windows.Forms.Control control)
        {
            AlignerControl alignerControl = Find(control);
            if (alignerControl != null)
            {
                Remove(alignerControl);
            }
        }

        // This method can be used if you need to check if a control exists in the collection
        public bool Contains(System.Windows.Forms.Control control)
        {
            AlignerControl alignerControl = Find(control);
            return alignerControl != null;
        }

        /// <summary>
        /// Linear search by reference that returns the first wrapper holding the control, or null
        /// if none does.
        /// </summary>
        public AlignerControl Find(System.Windows.Forms.Control control)
        {
            foreach (AlignerControl alignerControl in List)
            {
                if (alignerControl.Control == control)
                {
                    return alignerControl;
                }
            }
            return null;
        }
        public int Add(AlignerControl alignerControl)
        {
            return List.Add(alignerControl);
        }

        // This method is used if you want to find the index of an entry within the collection.
        public int IndexOf(AlignerControl alignerControl)
        {
            return List.IndexOf(alignerControl);
        }


        // Inserts an entry at the specified index.
        public void Insert(int index, AlignerControl alignerControl)
        {
            List.Insert(index, alignerControl);
        }


        // Used when you want to remove an entry from the collection
        public void Remove(AlignerControl alignerControl)
        {
            List.Remove(alignerControl);
        }

        // This method can be used if you need to check if an entry exists in the collection
        public bool Contains(AlignerControl alignerControl)
        {
            return List.Contains(alignerControl);
        }
    }
}
