using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Drasalix.RapidLayout;
using jallaTia.Developer;
using RapidLayoutToolboxInstaller;
using Xunit;

namespace Installer.Tests
{
	/// <summary>
	/// J# Express, played by the Visual Studio stand-in under J# Express's ProgID.
	/// </summary>
	[ProgId("VJSExpress.DTE.8.0")]
	public class JSharpExpress : VisualStudio.Ide
	{
	}

	// One class: the tests share Console.Out, where the stand-in prints its toolbox on Quit.
	public class InstallerTests
	{
		const string TabName = "Rapid Layout .NET 2005";
		static readonly string PanelPath = typeof(RapidLayoutPanel).Assembly.Location;

		static string Register(DTEVersion version, out bool result, params VSControl[] controls)
		{
			TextWriter console = Console.Out;
			StringWriter toolbox = new StringWriter();
			Console.SetOut(toolbox);
			try
			{
				result = DevEnvironment.RegisterControls(version, controls);
			}
			finally
			{
				Console.SetOut(console);
			}
			return toolbox.ToString().Replace("\r\n", "\n");
		}

		// What the stand-in prints on Quit for one tab holding its Pointer and the panel.
		static string PrintedToolbox(string tab)
		{
			return tab + "\n\tPointer\t\t0\n\tMyControls\t" + PanelPath + "\tvsToolBoxItemFormatDotNETComponent\n";
		}

		[Fact]
		public void RegisterControls_AddsTheTabThenTheItemIntoIt()
		{
			bool result;
			string toolbox = Register(DTEVersion.VS2005, out result,
				new VSControl(TabName), new VSControl(typeof(RapidLayoutPanel), TabName));
			Assert.True(result);
			Assert.Equal(PrintedToolbox(TabName), toolbox);
		}

		[Fact]
		public void RegisterControls_ReusesATabWhoseNameDiffersOnlyInCase()
		{
			bool result;
			string toolbox = Register(DTEVersion.VS2005, out result, new VSControl("rapid layout .net 2005"),
				new VSControl(TabName), new VSControl(typeof(RapidLayoutPanel), "RAPID LAYOUT .NET 2005"));
			Assert.True(result);
			Assert.Equal(PrintedToolbox("rapid layout .net 2005"), toolbox);
		}

		[Fact]
		public void RegisterControls_TargetsJSharpExpressByItsOwnProgID()
		{
			bool result;
			string toolbox = Register(DTEVersion.VS2005JSEX, out result,
				new VSControl(TabName), new VSControl(typeof(RapidLayoutPanel), TabName));
			Assert.True(result);
			Assert.Equal(PrintedToolbox(TabName), toolbox);
		}

		[Fact]
		public void RegisterControls_FailsWhenNoClassCarriesTheProgID()
		{
			bool result;
			string toolbox = Register(DTEVersion.VS2003, out result, new VSControl(TabName));
			Assert.False(result);
			Assert.Equal("", toolbox);
		}

		[Fact]
		public void Window_SaysInstalledOK_WithVisualStudioRunning()
		{
			Assert.Equal("Rapid Layout.NET toolbox item installed OK", WindowMessage(true));
		}

		[Fact]
		public void Window_SaysInstallationFailed_WithoutVisualStudio()
		{
			Assert.Equal("Rapid Layout.NET toolbox item installation failed. Please ensure Visual Studio 2005 is running and try again",
				WindowMessage(false));
		}

		/// <summary>
		/// Builds the installer window in a fresh application domain, where the stand-in is loaded
		/// only when Visual Studio is to be running, and returns the window's message.
		/// </summary>
		static string WindowMessage(bool visualStudioRunning)
		{
			AppDomain domain = AppDomain.CreateDomain("installer", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				domain.SetData("running", visualStudioRunning);
				domain.DoCallBack(BuildWindow);
				return (string)domain.GetData("message");
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		static void BuildWindow()
		{
			if ((bool)AppDomain.CurrentDomain.GetData("running"))
			{
				Assembly.Load("VisualStudio");
			}
			using (ToolboxInstaller window = new ToolboxInstaller())
			{
				AppDomain.CurrentDomain.SetData("message", window.Controls[0].Controls.OfType<Label>().Single().Text);
			}
		}
	}
}
