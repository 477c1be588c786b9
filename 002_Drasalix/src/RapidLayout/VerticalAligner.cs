/*
 * Vertical aligner that keeps a helix justify group in step with its list of controls.
 * SetJavaAlignerFromNetAligner pushes the alignment and the control list into the group, adding
 * controls to the layout when needed; UpdateFromJavaAligner reads the group's type and members
 * back into the alignment field and the controls collection. Both return at once until a panel is
 * attached, the Alignment getter refreshes from the group first, and the setter pushes straight
 * away.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using drasalix.helix;
using drasalix.helix.core;
using drasalix.helix.net;

namespace Drasalix.RapidLayout
{
    /// <summary>
    /// VerticalAligner aligns the list of controls either top, bottom, center vertically, or justifies them.
    /// </summary>
    /// 
    [System.ComponentModel.TypeConverter(typeof(Drasalix.RapidLayout.Converter.AlignerTypeConverter))]
    public sealed class VerticalAligner : Aligner
    {
        /// <summary>
        /// Direction handed to JustifyGroup; the four type codes below are what setType stores and
        /// getType returns, mapped one-to-one to VerticalAlignment values in both sync methods.
        /// </summary>
        private const int VerticalGroup = drasalix.helix.core.InternalConnection.HEIGHT;
        private const int BottomAlignType = 22;
        private const int TopAlignType = 23;
        private const int CenterAlignType = 24;
        private const int JustifyType = 25;

        private VerticalAlignment alignment;

        public VerticalAligner()
            : base(Orientation.Vertical)
        {
            // The alignment field keeps its enum default here, and syncing throws unless that
            // value is one of the four mapped cases.
            alignmentGroup = new JustifyGroup(VerticalGroup);
        }

        public VerticalAligner(VerticalAlignment alignment)
            : base(Orientation.Vertical)
        {
            alignmentGroup = new JustifyGroup(VerticalGroup);
            this.alignment = alignment;
        }
        internal override void SetJavaAlignerFromNetAligner()
        {
            if (panel == null) return;
            // The engine drops a group once its last member leaves.
            EnsureGroupIsInHelix();
            switch (alignment)
            {
                case VerticalAlignment.TopAlign:
                    alignmentGroup.setType(TopAlignType);
                    break;

                case VerticalAlignment.BottomAlign:
                    alignmentGroup.setType(BottomAlignType);
                    break;

                case VerticalAlignment.Justify:
                    alignmentGroup.setType(JustifyType);
                    break;

                case VerticalAlignment.CenterAlign:
                    alignmentGroup.setType(CenterAlignType);
                    break;

                default:
                    throw new Exception("Alignment exception");
            }
            // removeList starts as every current group member; members still backed by a control
            // are struck off below, and whatever remains leaves the group at the end.
            Hashtable removeList = new Hashtable();
            foreach (ConnectedObject connectedObject in alignmentGroup.Group)
            {
                connectedObject.getInternalConnection(alignmentGroup.getDirection()).setJustifyGroup(alignmentGroup);
                removeList.Add(connectedObject, connectedObject);
            }

            //In case we have already completed our add, lets make sure Helix is added
            foreach (AlignerControl control in controls)
            {
                if (control.Control == null) continue;
                ConnectedObject connectedObject = panel.GetHelixLayout().getConnectedObject(control.Control);
                // A control the layout does not know yet is added first so that it has a connected
                // object to put in the group.
                if (connectedObject == null)
                {
                    panel.GetHelixLayout().add(control.Control);
                    connectedObject = panel.GetHelixLayout().getConnectedObject(control.Control);
                }
                if (removeList.Contains(connectedObject))
                {
                    removeList.Remove(connectedObject);
                }
                else
                {
                    alignmentGroup.@add(connectedObject);
                    connectedObject.getInternalConnection(alignmentGroup.getDirection()).setJustifyGroup(alignmentGroup);
                }
            }
            // Leftover members have no matching control and are taken out of the justify group
            // through the helix.
            foreach (ConnectedObject connectedObject in removeList.Keys)
            {
                panel.GetHelix().removeFromJustifyGroup(connectedObject, alignmentGroup.getDirection());
            }
        }


        internal override void UpdateFromJavaAligner()
        {
            if (panel == null) return;
            // Reverse mapping; an unknown type code throws before the controls list is touched.
            switch (alignmentGroup.getType())
            {
                case TopAlignType:
                    alignment = VerticalAlignment.TopAlign;
                    break;

                case BottomAlignType:
                    alignment = VerticalAlignment.BottomAlign;
                    break;

                case JustifyType:
                    alignment = VerticalAlignment.Justify;
                    break;

                case CenterAlignType:
                    alignment = VerticalAlignment.CenterAlign;
                    break;

                default:
                    throw new Exception("Alignment exception");
            }
            // removeList starts as all current entries; entries matched by a group member are
            // struck off and the rest are removed, so controls ends up mirroring the group.
            Hashtable removeList = new Hashtable();
            foreach (AlignerControl control in controls)
            {
                removeList.Add(control, control);
            }
            foreach (ConnectedObject connectedObject in alignmentGroup.Group)
            {
                HelixObject holder = connectedObject.getObject();
                if (holder is GuideProxy)
                {
                    // Only component members are expected here; a guide in the group throws.
                    throw new Exception("Bar Exception");
                }
                System.Windows.Forms.Control control = ((HComponent)holder.getObject()).get();
                AlignerControl alignerControl = controls.Find(control);
                if (alignerControl == null)
                {
                    // A group member with no entry gets a new entry wrapping its control.
                    controls.Add(control);
                }
                else
                {
                    removeList.Remove(alignerControl);
                }
            }
            foreach (AlignerControl control in removeList.Keys)
            {
                controls.Remove(control);
            }
        }
        public VerticalAlignment Alignment
        {
            get
            {
                // Without a panel the stored value comes back unchanged; with one, the group is
                // read back first so changes made in the engine show up.
                if (panel == null) return alignment;
                UpdateFromJavaAligner();
                return alignment;
            }
            set
            {
                // The value is kept even without a panel and reaches the group the next time
                // SetJavaAlignerFromNetAligner runs.
                alignment = value;
                SetJavaAlignerFromNetAligner();
            }
        }

    }

}
