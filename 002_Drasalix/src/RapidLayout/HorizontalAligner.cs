/*
 * Keeps a horizontal alignment mode and a list of controls in step with a width-direction justify
 * group in the layout engine. Setting `Alignment` pushes local state into the engine. Reading it
 * with a panel attached first pulls the engine's state back. Both sync methods return at once when
 * no panel is set, so values set before attachment stay local until the next push. The push maps
 * the alignment to an engine type code and reconciles group membership against `controls`. The
 * pull maps the code back and rebuilds `controls` from the group's members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Drasalix.RapidLayout.Converter;
using drasalix.helix.core;

namespace Drasalix.RapidLayout
{
    /// <summary>
    /// Aligns controls horizontally.
    /// </summary>
    [TypeConverter(typeof(AlignerTypeConverter))]
    public sealed class HorizontalAligner : Aligner
    {
        private HorizontalAlignment alignment;

        /// <summary>
        /// Make a default <c>HorizontalAligner</c>.
        /// </summary>
        public HorizontalAligner()
            : base(Orientation.Horizontal)
        {
            // The alignment field stays at the enum's zero value.
            alignmentGroup = new drasalix.helix.core.JustifyGroup(drasalix.helix.core.InternalConnection.WIDTH);
        }

        /// <summary>
        /// Make a <c>HorizontalAligner</c> using the specified alignment.
        /// </summary>
        public HorizontalAligner(HorizontalAlignment alignment)
            : base(Orientation.Horizontal)
        {
            alignmentGroup = new drasalix.helix.core.JustifyGroup(drasalix.helix.core.InternalConnection.WIDTH);
            this.alignment = alignment;
        }

        /// <summary>
        /// Updates the helix justify group so that it reflects the alignment and
        /// controls of this <c>HorizontalAligner</c>.
        /// </summary>
        internal override void SetJavaAlignerFromNetAligner()
        {
            if (panel == null)
            {
                return;
            }
            // The engine drops a group once its last member leaves.
            EnsureGroupIsInHelix();
            // Update the Java HorizontalAligner to reflect data in this aligner.
            switch (alignment)
            {
                case HorizontalAlignment.LeftAlign:
                    // Type codes must match the reverse mapping in UpdateFromJavaAligner.
                    this.alignmentGroup.setType(drasalix.helix.Helix.JUSTIFY_LEFT);
                    break;
                case HorizontalAlignment.RightAlign:
                    this.alignmentGroup.setType(drasalix.helix.Helix.JUSTIFY_RIGHT);
                    break;
                case HorizontalAlignment.Justify:
                    this.alignmentGroup.setType(drasalix.helix.Helix.JUSTIFY_EQUAL_LENGTH);
                    break;
                case HorizontalAlignment.CenterAlign:
                    this.alignmentGroup.setType(drasalix.helix.Helix.JUSTIFY_CENTRE);
                    break;
                default:
                    throw new Exception("Alignment exception");
            }

            // `set` starts with every current group member. Members still listed in `controls` are
            // struck off, and whatever remains is removed from the group. Example: group {A, B}
            // and controls {B, C} keeps B, adds C and removes A.
            System.Collections.Hashtable set = new System.Collections.Hashtable();
            foreach (drasalix.helix.core.ConnectedObject connectedObject in this.alignmentGroup.Group)
            {
                // Re-points each existing member's width connection at this group.
                connectedObject.getInternalConnection(this.alignmentGroup.getDirection()).setJustifyGroup(this.alignmentGroup);
                set.Add(connectedObject, connectedObject);
            }
            foreach (AlignerControl control in controls)
            {
                // Records without a control are skipped.
                if (control.Control != null)
                {
                    ConnectedObject connectedObject = panel.GetHelixLayout().getConnectedObject(control.Control);
                    if (connectedObject == null)
                    {
                        // A control the layout does not yet know is added first, so that it has a
                        // connected object to join the group.
                        panel.GetHelixLayout().add(control.Control);
                        connectedObject = panel.GetHelixLayout().getConnectedObject(control.Control);
                    }
                    if (set.Contains(connectedObject))
                    {
                        set.Remove(connectedObject);
                    }
                    else
                    {
                        this.alignmentGroup.add(connectedObject);
                        connectedObject.getInternalConnection(this.alignmentGroup.getDirection()).setJustifyGroup(this.alignmentGroup);
                    }
                }
            }
            // These members were in the group but not in `controls`.
            foreach (drasalix.helix.core.ConnectedObject connectedObject in set.Keys)
            {
                panel.GetHelix().removeFromJustifyGroup(connectedObject, alignmentGroup.getDirection());
            }
        }

        internal override void UpdateFromJavaAligner()
        {
            if (panel == null)
            {
                return;
            }
            switch (alignmentGroup.getType())
            {
                case drasalix.helix.Helix.JUSTIFY_LEFT:
                    alignment = HorizontalAlignment.LeftAlign;
                    break;
                case drasalix.helix.Helix.JUSTIFY_RIGHT:
                    alignment = HorizontalAlignment.RightAlign;
                    break;
                case drasalix.helix.Helix.JUSTIFY_EQUAL_LENGTH:
                    alignment = HorizontalAlignment.Justify;
                    break;
                case drasalix.helix.Helix.JUSTIFY_CENTRE:
                    alignment = HorizontalAlignment.CenterAlign;
                    break;
                default:
                    // Any engine type code outside the four handled ones throws, and `alignment`
                    // is left unchanged.
                    throw new Exception("Alignment exception");
            }

            // Update the .NET HorizontalAligner to reflect data in JavaHorizontalAligner.
            System.Collections.Hashtable set = new System.Collections.Hashtable();
            foreach (AlignerControl control in controls)
            {
                set.Add(control, control);
            }
            foreach (drasalix.helix.core.ConnectedObject connectedObject in alignmentGroup.Group)
            {
                drasalix.helix.HelixObject helixObject = connectedObject.getObject();
                // The group may hold only controls; a guide proxy as a member is rejected with an
                // exception.
                if (helixObject is GuideProxy) throw new Exception("Bar Exception");
                // Unwraps the engine's component wrapper to reach the underlying WinForms control.
                System.Windows.Forms.Control control = ((drasalix.helix.net.HComponent)helixObject.getObject()).get();
                AlignerControl alignerControl = controls.Find(control);
                if (alignerControl == null)
                {
                    controls.Add(control);
                }
                else
                {
                    set.Remove(alignerControl);
                }
            }
            foreach (AlignerControl control in set.Keys)
            {
                controls.Remove(control);
            }
        }

        /// <summary>
        /// Gets and sets the alignment.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get
            {
                if (panel == null)
                {
                    return alignment;
                }
                // With a panel attached, the engine's state replaces the local alignment and
                // controls before the value is returned.
                UpdateFromJavaAligner();
                return alignment;
            }
            set
            {
                this.alignment = value;
                // With no panel attached, the push returns early and only the local field changes.
                SetJavaAlignerFromNetAligner();
            }
        }
    }
}
