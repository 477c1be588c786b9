/*
 * Supplies per-control-type layout defaults: width and height constraints, preferred and minimum
 * size, margins, flexibilities and an optional setup step. A static table keyed by the exact
 * runtime type caches one behaviour per type; the static constructor pre-registers group boxes,
 * text boxes and tree views. `GetBehavior` fills the table lazily. A `RapidLayoutControl` may
 * supply its own behaviour. Otherwise a throwaway instance of the type is probed to see whether
 * its preferred size merely echoes its size. Subclasses override the virtual members to change
 * individual defaults.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Reflection;

namespace Drasalix.RapidLayout.Behavior
{
    public class ControlBehavior
    {
        /// <summary>
        /// Keys are exact types, so a subclass of a registered control type does not inherit the
        /// registration and gets its own entry on first lookup.
        /// </summary>
        private static Hashtable behaviors = new Hashtable();

        private static ControlBehavior defaultBehavior = new ControlBehavior();
        private static ControlBehavior noPreferredBehavior = new NoPreferredBehavior();

        /// <summary>
        /// Replaces any behaviour already stored for the type.
        /// </summary>
        public static void AddBehavior(Type controlType, ControlBehavior behavior)
        {
            behaviors[controlType] = behavior;
        }

        public static ControlBehavior GetBehavior(Control control)
        {
            ControlBehavior behavior = (ControlBehavior)behaviors[control.GetType()];
            Control c = null;
            if (behavior == null)
            {
                if (control is RapidLayoutControl)
                {
                    behavior = ((RapidLayoutControl)control).GetRapidLayoutControlBehavior();
                    // The result is cached even when it is null. A null result falls through to
                    // the probe below, whose result then overwrites the cache entry.
                    AddBehavior(control.GetType(), behavior);
                    if (behavior != null) return behavior;
                }
                try
                {
                    // `GetConstructor` returns null when the type has no parameterless
                    // constructor. The resulting exception is caught and the type gets the default
                    // behaviour.
                    c = (Control)control.GetType().GetConstructor(new Type[0]).Invoke(null);

                    c.Text = "Test";
                    c.Size = new System.Drawing.Size(10, 10);
                    // The probe asks whether `PreferredSize` follows `Size` exactly. For example,
                    // a control reporting 10x10 at size 10x10 and 20x20 at size 20x20 has no size
                    // of its own and gets `noPreferredBehavior`. A control reporting 10x10 and
                    // then 45x13 gets the default behaviour.
                    if (c.PreferredSize.Width == 10 && c.PreferredSize.Height == 10)
                    {

                        c.Size = new System.Drawing.Size(20, 20);
                        if (c.PreferredSize.Width == 20 && c.PreferredSize.Height == 20)
                        {

                            AddBehavior(control.GetType(), noPreferredBehavior);
                            return noPreferredBehavior;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // The probe is only measured, so it is released on every path.
                    if (c != null) c.Dispose();
                }
                // Reached on a probe mismatch or any exception; the default behaviour is cached so
                // the probe runs once per type.
                AddBehavior(control.GetType(), defaultBehavior);
                return defaultBehavior;
            }
            return behavior;
        }
        static ControlBehavior()
        {
            Drasalix.RapidLayout.Behavior.ControlBehavior.AddBehavior(typeof(System.Windows.Forms.GroupBox), new GroupBoxBehavior());
            Drasalix.RapidLayout.Behavior.ControlBehavior.AddBehavior(typeof(System.Windows.Forms.TextBox), new TextBoxBehavior());
            Drasalix.RapidLayout.Behavior.ControlBehavior.AddBehavior(typeof(System.Windows.Forms.TreeView), new NoPreferredBehavior());

        }

        protected ControlBehavior()
        {

        }

        public virtual Constraint GetDefaultWidthConstraint(Control control)
        {
            // `AutoSize` wins first. Otherwise only types that expose an `AutoSizeMode` property
            // and report a preferred width above 2 use their preferred length; every other case is
            // fixed.
            if (control.AutoSize) return Constraint.PreferredLength;

            PropertyInfo info = control.GetType().GetProperty("AutoSizeMode");
            if (info != null)
            {
                if (control.PreferredSize.Width > 2) return Constraint.PreferredLength;
            }
            return Constraint.FixedLength;
        }

        public virtual Constraint GetDefaultHeightConstraint(Control control)
        {
            if (control.AutoSize) return Constraint.PreferredLength;

            PropertyInfo info = control.GetType().GetProperty("AutoSizeMode");
            if (info != null)
            {
                if (control.PreferredSize.Height > 2) return Constraint.PreferredLength;
            }
            return Constraint.FixedLength;
        }

        /// <summary>
        /// Switches on `AutoSize` with grow-and-shrink only when the type has `AutoSizeMode` and
        /// both preferred dimensions exceed 2. A preferred size of 50x2, for example, leaves the
        /// control untouched.
        /// </summary>
        public virtual void SetupControl(Control control)
        {
            PropertyInfo info = control.GetType().GetProperty("AutoSizeMode");
            if (info != null)
            {
                if (control.PreferredSize.Width > 2)
                {
                    if (control.PreferredSize.Height > 2)
                    {
                        control.AutoSize = true;
                        info.SetValue(control, AutoSizeMode.GrowAndShrink, null);
                    }
                }
            }
        }

        public virtual int GetDefaultWidth()
        {
            return -1;
        }

        public virtual int GetDefaultHeight()
        {
            return -1;
        }

        public virtual int GetDefaultWidthFlexibility()
        {
            return 1;
        }

        public virtual int GetDefaultHeightFlexibility()
        {
            return 1;
        }
        public virtual Size GetPreferredSize(Control control)
        {
            Size s = control.PreferredSize;
            // Each dimension is patched on its own. A panel reporting 0x0 becomes 200x100; a
            // non-panel reporting 80x5 becomes 80x30.
            if (s.Width < 10) s.Width = control is Panel ? 200 : 60;
            if (s.Height < 10) s.Height = control is Panel ? 100 : 30;
            return s;
        }

        public virtual Size GetMinimumSize(Control control)
        {
            return control.MinimumSize;
        }
        public virtual int GetLeftMargin(Control control)
        {
            return control.Margin.Left;
        }

        public virtual int GetRightMargin(Control control)
        {
            return control.Margin.Right;
        }

        public virtual int GetTopMargin(Control control)
        {
            return control.Margin.Top;
        }

        public virtual int GetBottomMargin(Control control)
        {
            return control.Margin.Bottom;
        }

    }
}
