using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using EnvDTE;

namespace jallaTia.Developer {
    //*****************************************************************************
    //   	DOCUMENTATION: 
    //*****************************************************************************
    //   This enum is used to identify which type of app you want the control 
    //   registered for. The description of each value is the ProgID of its DTE.
    //   
    //   Posibilities are as follows:
    //   DTEVersion.VS2002       - Visual Studio.NET 
    //   DTEVersion.VS2003       - Visual Studio.NET 2003
    //   DTEVersion.VS2005       - Visual Studio 2005
    //   DTEVersion.VS2005CSEX   - C# Express Edition
    //   DTEVersion.VS2005VBEX   - Visual Basic Express Edition
    //   DTEVersion.VS2005JSEX   - J# Express Edition
    //   
    [Flags]
    public enum DTEVersion {
        None = 0,
        [Description("VisualStudio.DTE.7")]
        VS2002 = 1,
        [Description("VisualStudio.DTE.7.1")]
        VS2003 = 2,
        [Description("VisualStudio.DTE.8.0")]
        VS2005 = 4,
        [Description("VCSExpress.DTE.8.0")]
        VS2005CSEX = 8,
        [Description("VVBExpress.DTE.8.0")]
        VS2005VBEX = 16,
        [Description("VJSExpress.DTE.8.0")]
        VS2005JSEX = 32,
    }

    /// <summary>
    /// The DevEnvironment class does all of the work for you. Its public
    /// method "RegisterControls" takes a DTEVersion as well as a params
    /// array of VSControls.
    /// </summary>
    public class DevEnvironment {
        // don't allow external people to instanciate this class
        internal DevEnvironment() {
            // no construction needed
        }

        /// <summary>
        /// Register a control with the DTE instance that you want it added to.
        /// </summary>
        public static Boolean RegisterControls(DTEVersion dteVersion, params VSControl[] controls) {
            // null or empty are both automatic successes
            if ((controls == null) || (controls.Length == 0)) {
                return true;
            }
            // Grab a valid interface to an instance of DTE (either pre-existent,
            // or by creating one for VisualStudio.NET
            DTE dte = null;
            bool alreadyCreatedDTE = false;
            // Only the first matching flag in this chain is used, so combining several versions
            // registers with just one IDE.
            if ((dteVersion & DTEVersion.VS2002) > 0) {
                dte = GetDesignTimeEnvironment(DTEVersion.VS2002, ref alreadyCreatedDTE);
                if (dte != null) {
                    return RegisterControls(dte, alreadyCreatedDTE, controls);
                } else {
                    return false;
                }
            } else if ((dteVersion & DTEVersion.VS2003) > 0) {
                dte = GetDesignTimeEnvironment(DTEVersion.VS2003, ref alreadyCreatedDTE);
                if (dte != null) {
                    return RegisterControls(dte, alreadyCreatedDTE, controls);
                } else {
                    return false;
                }
            } else if ((dteVersion & DTEVersion.VS2005) > 0) {
                dte = GetDesignTimeEnvironment(DTEVersion.VS2005, ref alreadyCreatedDTE);
                if (dte != null) {
                    return RegisterControls(dte, alreadyCreatedDTE, controls);
                } else {
                    return false;
                }
            } else if ((dteVersion & DTEVersion.VS2005CSEX) > 0) {
                dte = GetDesignTimeEnvironment(DTEVersion.VS2005CSEX, ref alreadyCreatedDTE);
                if (dte != null) {
                    return RegisterControls(dte, alreadyCreatedDTE, controls);
                } else {
                    return false;
                }
            } else if ((dteVersion & DTEVersion.VS2005JSEX) > 0) {
                dte = GetDesignTimeEnvironment(DTEVersion.VS2005JSEX, ref alreadyCreatedDTE);
                if (dte != null) {
                    return RegisterControls(dte, alreadyCreatedDTE, controls);
                } else {
                    return false;
                }
            } else if ((dteVersion & DTEVersion.VS2005VBEX) > 0) {
                dte = GetDesignTimeEnvironment(DTEVersion.VS2005VBEX, ref alreadyCreatedDTE);
                if (dte != null) {
                    return RegisterControls(dte, alreadyCreatedDTE, controls);
                } else {
                    return false;
                }
            }
            // Reached when no known flag is set, such as DTEVersion.None, and reported as success.
            return true;
        }

        #region Dirty Work

        /// <summary>
        /// Adds the toolbox tabs and toolbox items to the toolbox of the given DTE,
        /// closing the DTE afterwards if it was created for this purpose.
        /// </summary>
        internal static Boolean RegisterControls(DTE dte, bool alreadyCreatedDTE, VSControl[] controls) {
            // load the toolbox window
            EnvDTE.Window w = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
            // grab the ability to work on toolbox tabs
            ToolBoxTabs tbTabs = ((ToolBox)w.Object).ToolBoxTabs;
            // open up the properties window
            dte.ExecuteCommand("View.PropertiesWindow", "");
            // Order matters: a tab entry must come before the items placed in it, or GetToolBoxTab
            // returns null for them and they are skipped without any error.
            for (int i = 0; i < controls.Length; i++) {
                if (controls[i].IsToolBoxTab) {
                    // add in the toolbox tab if it is not already there
                    if (GetToolBoxTab(tbTabs, controls[i].TabName) == null) {
                        // Command to create a new tab in the ToolBox
                        tbTabs.Add(controls[i].TabName);
                    }
                } else {
                    // select the tab which we want to operate on
                    ToolBoxTab tab = GetToolBoxTab(tbTabs, controls[i].TabName);
                    // add in the item inside the tab
                    if ((tab != null) && (!controls[i].IsToolBoxTab)) {
                        // activate it
                        tab.Activate();
                        // select a top control
                        tab.ToolBoxItems.Item(1).Select();
                        // create a ToolBoxItem
                        tab.ToolBoxItems.Add("MyControls",
                            controls[i].AssemblyPath, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                    }
                }
            }
            // An IDE that was started here is closed again; one the user already had open is left
            // running.
            if (!alreadyCreatedDTE) {
                dte.Quit();
            }
            // Returns true whenever it gets this far, including when items were skipped because
            // their tab was missing.
            return true;
        }

        /// <summary>
        /// Attaches to a running IDE if it answers a command, otherwise starts a new one from the
        /// ProgID; returns null if the ProgID is not registered.
        /// </summary>
        public static DTE GetDesignTimeEnvironment(DTEVersion dteVersion, ref bool alreadyCreated) {
            alreadyCreated = false;
            string value = GetEnumDescription(dteVersion);
            DTE dte;
            // ask the OS for the DTE ActiveObject
            try {
                // The ProgID comes from the Description attribute on the enum value, such as
                // "VisualStudio.DTE.8.0" for VS2005.
                dte = (DTE)Marshal.GetActiveObject(value);
                try {
                    // A running object that cannot run a command is treated as unusable, so a new
                    // instance is created instead.
                    dte.ExecuteCommand("View.PropertiesWindow", "");
                    alreadyCreated = true;
                } catch {
                    dte = null;
                }
            } catch {
                // this is okay if it fails
                dte = null;
            }
            if (dte == null) {
                // if it fails and makes it here it is time to create a new obj
                // obtain a Type object that represents a DTE.Application object
                Type t;
                try {
                    t = Type.GetTypeFromProgID(value);
                } catch (NotImplementedException) {
                    // no COM activation here (Mono): the class carrying the ProgID among those loaded
                    t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(c =>
                        c.GetCustomAttributes(typeof(ProgIdAttribute), false).Any(p => ((ProgIdAttribute)p).Value == value));
                }
                if (t != null) {
                    // create an instance of that Type, A DTE.Application Object
                    dte = (DTE)Activator.CreateInstance(t);
                }
            }
            return dte;
        }

        /// <summary>
        /// Finds a toolbox tab by name, ignoring case.
        /// </summary>
        private static ToolBoxTab GetToolBoxTab(ToolBoxTabs tabs, string tabName) {
            foreach (ToolBoxTab tab in tabs) {
                // Tab names are compared ignoring case, so a tab whose name differs only in case
                // is reused rather than added again.
                if (english.CompareInfo.Compare(tab.Name, tabName, CompareOptions.IgnoreCase) == 0) {
                    return tab;
                }
            }
            return null;
        }

        /// <summary>
        /// Falls back to the enum's name when no Description attribute is present. A combination of
        /// flags has no matching field, so fi would be null there.
        /// </summary>
        internal static string GetEnumDescription(Enum value) {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(
           typeof(DescriptionAttribute), false);
            if (attributes.Length > 0) {
                return attributes[0].Description;
            } else {
                return value.ToString();
            }
        }
        /// <summary>
        /// A fixed culture keeps the case-insensitive tab match the same whatever the user's locale
        /// is.
        /// </summary>
        internal static CultureInfo english = CultureInfo.CreateSpecificCulture("en");

        #endregion
    }

    /// <summary>
    /// This struct represents either a toolbox item or a toolbox tab group
    /// </summary>
    public struct VSControl {
        // data variable
        public String TabName;
        public String AssemblyPath;
        public Type Control;
        public bool IsToolBoxTab;

        /// <summary>
        /// Registers a toolbox item provided in the type parameter under the tabName tab
        /// </summary>
        public VSControl(Type control, String tabName) {
            Control = control;
            // Uses the file location of the loaded assembly, so the IDE loads the control from
            // where the installer found it.
            AssemblyPath = control.Assembly.Location;
            TabName = tabName;
            IsToolBoxTab = false;
        }

        /// <summary>
        /// Registers a toolbox item provided in the class with a fully specified
        /// path with the tabName tab.
        /// </summary>
        public VSControl(String assemblyPath, String tabName) {
            Control = null;
            AssemblyPath = assemblyPath;
            TabName = tabName;
            IsToolBoxTab = false;
        }

        /// <summary>
        /// Registers a toolbox tab group with the tabGroupName.
        /// </summary>
        public VSControl(String tabGroupName) {
            Control = null;
            // Tab entries have no assembly; RegisterControls only reads AssemblyPath for item
            // entries.
            AssemblyPath = "";
            TabName = tabGroupName;
            IsToolBoxTab = true;
        }

    }
}
