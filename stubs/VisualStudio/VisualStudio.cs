// A stand-in for Visual Studio's automation object (EnvDTE's DTE, ProgID "VisualStudio.DTE.8.0"), for
// machines without Visual Studio. It holds only the toolbox, and only the members the toolbox
// installer calls work; the others throw NotImplementedException.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using EnvDTE;

namespace VisualStudio
{
	static class Program
	{
		/// <summary>
		/// Plays "Visual Studio is running": starts the toolbox installer in this process, where it
		/// finds the IDE class by its ProgID.
		/// </summary>
		[STAThread]
		static int Main()
		{
			return AppDomain.CurrentDomain.ExecuteAssemblyByName("RapidLayoutToolboxInstaller");
		}
	}

	/// <summary>
	/// The IDE, which is also its own list of windows: the toolbox is the only window it has.
	/// </summary>
	[ProgId("VisualStudio.DTE.8.0")]
	public class Ide : DTE, Windows
	{
		private ToolBoxWindow toolBox = new ToolBoxWindow();

		public Windows Windows => this;

		public Window Item(object index)
		{
			if (!string.Equals((string)index, ToolBoxWindow.WindowKind, StringComparison.OrdinalIgnoreCase))
			{
				throw new NotImplementedException("No window " + index);
			}
			return toolBox;
		}

		public void ExecuteCommand(string CommandName, string CommandArgs)
		{
			// The Properties window has nothing to show here; any other command is not held.
			if (CommandName != "View.PropertiesWindow")
			{
				throw new NotImplementedException(CommandName);
			}
		}

		/// <summary>
		/// Closes the IDE, printing every toolbox tab with its items (name, data, format) as it
		/// keeps them.
		/// </summary>
		public void Quit()
		{
			foreach (Tab tab in toolBox.Tabs)
			{
				Console.WriteLine(tab.Name);
				foreach (TabItem item in tab.Items)
				{
					Console.WriteLine("\t" + item);
				}
			}
		}

		public Document ActiveDocument => throw new NotImplementedException();
		public object ActiveSolutionProjects => throw new NotImplementedException();
		public Window ActiveWindow => throw new NotImplementedException();
		public AddIns AddIns => throw new NotImplementedException();
		public DTE Application => throw new NotImplementedException();
		public object CommandBars => throw new NotImplementedException();
		public string CommandLineArguments => throw new NotImplementedException();
		public Commands Commands => throw new NotImplementedException();
		public ContextAttributes ContextAttributes => throw new NotImplementedException();
		public DTE DTE => throw new NotImplementedException();
		public Debugger Debugger => throw new NotImplementedException();
		public vsDisplay DisplayMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Documents Documents => throw new NotImplementedException();
		public string Edition => throw new NotImplementedException();
		public Events Events => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public Find Find => throw new NotImplementedException();
		public string FullName => throw new NotImplementedException();
		public object GetObject(string Name) => throw new NotImplementedException();
		public Globals Globals => throw new NotImplementedException();
		public bool get_IsOpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public ItemOperations ItemOperations => throw new NotImplementedException();
		public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotImplementedException();
		public int LocaleID => throw new NotImplementedException();
		public Macros Macros => throw new NotImplementedException();
		public DTE MacrosIDE => throw new NotImplementedException();
		public Window MainWindow => throw new NotImplementedException();
		public vsIDEMode Mode => throw new NotImplementedException();
		public string Name => throw new NotImplementedException();
		public ObjectExtenders ObjectExtenders => throw new NotImplementedException();
		public Window OpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public Properties get_Properties(string Category, string Page) => throw new NotImplementedException();
		public string RegistryRoot => throw new NotImplementedException();
		public string SatelliteDllPath(string Path, string Name) => throw new NotImplementedException();
		public SelectedItems SelectedItems => throw new NotImplementedException();
		public Solution Solution => throw new NotImplementedException();
		public SourceControl SourceControl => throw new NotImplementedException();
		public StatusBar StatusBar => throw new NotImplementedException();
		public bool SuppressUI { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public UndoContext UndoContext => throw new NotImplementedException();
		public bool UserControl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string Version => throw new NotImplementedException();
		public WindowConfigurations WindowConfigurations => throw new NotImplementedException();

		public int Count => throw new NotImplementedException();
		public Window CreateLinkedWindowFrame(Window Window1, Window Window2, vsLinkedWindowType Link) => throw new NotImplementedException();
		public Window CreateToolWindow(AddIn AddInInst, string ProgID, string Caption, string GuidPosition, ref object DocObj) => throw new NotImplementedException();
		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public DTE Parent => throw new NotImplementedException();
	}
}
