/*
 * Keeps a list of controls in step with a justify group inside the layout engine of a
 * `RapidLayoutPanel`. Subclasses create the group and override the two virtual sync methods; in
 * this base class both do nothing. Every `Fire*` callback and `ReAdded` pushes the current list
 * into the engine through `SetJavaAlignerFromNetAligner`. `SetPanel` must be called before any
 * sync has an effect. `ClearFromHelix` detaches the group and drops the panel, so later pushes
 * return early until `SetPanel` is called again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Drasalix.RapidLayout.Converter;

namespace Drasalix.RapidLayout
{
    /// <summary>
    /// Base class for Aligners.
    /// </summary>
    /// <remarks>
    /// Should not be instantiated in general, but may be subclassed to create
    /// new <c>Aligner</c> objects.
    /// </remarks>
    public abstract class Aligner
    {
        private Orientation orientation;
        protected RapidLayoutPanel panel;

        /// <summary>
        /// Assigned only by subclass constructors and null until then; `ClearFromHelix` and
        /// `EnsureGroupIsInHelix` both dereference it.
        /// </summary>
        internal drasalix.helix.core.JustifyGroup alignmentGroup;

        protected AlignerControlCollection controls = new AlignerControlCollection();
        /// <summary>
        /// Holds controls taken out by `RemoveLinkTo`, so that `ReAdded` restores only controls
        /// that this aligner itself removed.
        /// </summary>
        private ArrayList removedControls = new ArrayList();

        protected Aligner(Orientation orientation)
        {
            // Gives the collection a back-reference to this aligner before any control is added to
            // it.
            Controls.SetAligner(this);
            this.orientation = orientation;
        }

        internal virtual void UpdateFromJavaAligner()
        {
        }

        internal virtual void SetJavaAlignerFromNetAligner()
        {
        }

        internal void RemoveLinkTo(Control control)
        {
            if ((Controls.Contains(control)))
            {
                Controls.Remove(control);
                removedControls.Add(control);
            }
        }

        internal void ReAdded(Control control)
        {
            // A control that was not removed through `RemoveLinkTo` is ignored here, even if it is
            // not in `Controls`.
            if ((removedControls.Contains(control)))
            {
                Controls.Add(control);
                removedControls.Remove(control);
                SetJavaAlignerFromNetAligner();
            }
        }

        internal void FireClearComplete()
        {
            SetJavaAlignerFromNetAligner();
        }

        internal void FireControlRemoved(AlignerControl control)
        {
            SetJavaAlignerFromNetAligner();
        }
        internal void FireControlAdded(AlignerControl control)
        {
            SetJavaAlignerFromNetAligner();
        }
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Content)]
        public AlignerControlCollection Controls
        {
            get { return controls; }
            set { controls = value; }
        }
        internal void SetPanel(RapidLayoutPanel panel)
        {
            this.panel = panel;
        }

        internal drasalix.helix.core.JustifyGroup GetAlignmentGroup()
        {
            return alignmentGroup;
        }

        internal void ClearFromHelix()
        {
            // Returns when no panel is set. Because the panel is nulled at the end, a second call
            // does nothing.
            if (panel == null) return;

            drasalix.helix.core.JustifyGroupIterator i = alignmentGroup.iterator();

            while (i.hasNext())
            {
                drasalix.helix.core.ConnectedObject connectedObject = (drasalix.helix.core.ConnectedObject)i.next();
                // Clears each member's back-pointer to this group in the group's direction before
                // the group leaves the engine's list.
                connectedObject.getInternalConnection(alignmentGroup.getDirection()).setJustifyGroup(null);
            }
            panel.GetHelix().JustifyGroups.Remove(alignmentGroup);
            panel = null;
        }

        /// <summary>
        /// Requires a non-null panel. The scan compares references, so the group is added at most
        /// once.
        /// </summary>
        internal void EnsureGroupIsInHelix()
        {
            foreach (drasalix.helix.core.JustifyGroup group in panel.GetHelix().JustifyGroups)
            {
                if (group == this.alignmentGroup) return;
            }
            panel.GetHelix().JustifyGroups.Add(this.alignmentGroup);
        }
    }
}
