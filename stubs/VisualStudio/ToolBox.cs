// The toolbox of the stand-in for Visual Studio's automation object, for machines without Visual
// Studio: the toolbox window, its tabs and their items, held in memory. Only the members the toolbox
// installer calls work; the others throw NotImplementedException.
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;

namespace VisualStudio
{
	/// <summary>
	/// The toolbox window, whose Object is the toolbox; the toolbox is also its own list of tabs.
	/// </summary>
	class ToolBoxWindow : Window, ToolBox, ToolBoxTabs
	{
		internal const string WindowKind = "{B1E99781-AB81-11D0-B683-00AA00A3EE26}";
		internal List<Tab> Tabs = new List<Tab>();

		public object Object => this;
		public ToolBoxTabs ToolBoxTabs => this;

		public ToolBoxTab Add(string Name)
		{
			Tab tab = new Tab(Name);
			Tabs.Add(tab);
			return tab;
		}

		public IEnumerator GetEnumerator() => Tabs.GetEnumerator();

		public void Activate() => throw new NotImplementedException();
		public void Attach(IntPtr lWindowHandle) => throw new NotImplementedException();
		public bool AutoHides { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string Caption { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public void Close(vsSaveChanges SaveChanges) => throw new NotImplementedException();
		public Windows Collection => throw new NotImplementedException();
		public ContextAttributes ContextAttributes => throw new NotImplementedException();
		public DTE DTE => throw new NotImplementedException();
		public void Detach() => throw new NotImplementedException();
		public Document Document => throw new NotImplementedException();
		public object get_DocumentData(string bstrWhichData) => throw new NotImplementedException();
		public int Height { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public IntPtr HWnd => throw new NotImplementedException();
		public bool IsFloating { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		string Window.Kind => throw new NotImplementedException();
		public int Left { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool Linkable { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Window LinkedWindowFrame => throw new NotImplementedException();
		public LinkedWindows LinkedWindows => throw new NotImplementedException();
		public string ObjectKind => throw new NotImplementedException();
		public Project Project => throw new NotImplementedException();
		public ProjectItem ProjectItem => throw new NotImplementedException();
		public object Selection => throw new NotImplementedException();
		public void SetFocus() => throw new NotImplementedException();
		public void SetKind(vsWindowType eKind) => throw new NotImplementedException();
		public void SetSelectionContainer(ref object[] Objects) => throw new NotImplementedException();
		public void SetTabPicture(object Picture) => throw new NotImplementedException();
		public int Top { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public vsWindowType Type => throw new NotImplementedException();
		public bool Visible { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Width { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public vsWindowState WindowState { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

		public ToolBoxTab ActiveTab => throw new NotImplementedException();
		public Window Parent => throw new NotImplementedException();

		public int Count => throw new NotImplementedException();
		public ToolBoxTab Item(object index) => throw new NotImplementedException();
		ToolBox ToolBoxTabs.Parent => throw new NotImplementedException();
	}

	/// <summary>
	/// A toolbox tab, which is also its own list of items. A new tab holds a Pointer item, as the
	/// IDE's tabs do.
	/// </summary>
	class Tab : ToolBoxTab, ToolBoxItems
	{
		internal List<TabItem> Items = new List<TabItem>();
		private string name;

		internal Tab(string name)
		{
			this.name = name;
			Items.Add(new TabItem("Pointer", null, 0));
		}

		public string Name { get => name; set => throw new NotImplementedException(); }
		public ToolBoxItems ToolBoxItems => this;

		// Activating a tab or selecting an item only shows in the IDE's window, which is not here.
		public void Activate() { }

		public ToolBoxItem Item(object index) => Items[(int)index - 1];

		public ToolBoxItem Add(string Name, object Data, vsToolBoxItemFormat Format)
		{
			TabItem item = new TabItem(Name, Data, Format);
			Items.Add(item);
			return item;
		}

		public ToolBoxTabs Collection => throw new NotImplementedException();
		public DTE DTE => throw new NotImplementedException();
		public void Delete() => throw new NotImplementedException();
		public bool ListView { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

		public int Count => throw new NotImplementedException();
		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public ToolBoxTab Parent => throw new NotImplementedException();
		public ToolBoxItem SelectedItem => throw new NotImplementedException();
	}

	/// <summary>
	/// A toolbox item: its name, its data (for a .NET component, the assembly's path) and format.
	/// </summary>
	class TabItem : ToolBoxItem
	{
		private string name;
		private object data;
		private vsToolBoxItemFormat format;

		internal TabItem(string name, object data, vsToolBoxItemFormat format)
		{
			this.name = name;
			this.data = data;
			this.format = format;
		}

		public override string ToString() => name + "\t" + data + "\t" + format;

		public void Select() { }

		public ToolBoxItems Collection => throw new NotImplementedException();
		public DTE DTE => throw new NotImplementedException();
		public void Delete() => throw new NotImplementedException();
		public string Name { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
	}
}
