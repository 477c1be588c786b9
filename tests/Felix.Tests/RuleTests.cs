/*
 * Xunit facts that build a host editor and panel, drive it with clicks and drags, and check
 * layout, selection, spring geometry and connector stretch; one fact instead round-trips colours
 * through a properties file. The helpers come from JobTests through the static using, and each
 * host is disposed when its fact ends.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using drasalix.felix;
using drasalix.helix;
using drasalix.helix.core;
using drasalix.util;
using Xunit;
using static Felix.Tests.JobTests;

namespace Felix.Tests
{
	/// <summary>The rules the felix jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void TheConnectionPanelLaysItsDiagramOutBesideTheLengthTypes()
		{
			using (Host host = new Host())
			{
				Control display = host.panel.connectionDisplay;
				Assert.Same(host.panel, display.Parent);
				// The diagram is a fixed 118-pixel square that must sit left of radioPanel and
				// below the label named bottom.
				Assert.Equal(new Size(118, 118), display.Size);
				Assert.True(display.Right <= Find<Panel>(host.panel, "radioPanel").Left);
				Assert.True(Find<Label>(host.panel, "bottom").Bottom <= display.Top);
			}
		}

		[Fact]
		public void ADoubleClickOnABarConnectorTogglesItsStretchOnce()
		{
			using (Host host = new Host())
			{
				host.editor.addHBar();
				BarPiece bar = Selected<BarPiece>(host.editor);
				ExternalConnection bottom = bar.getConnectedObject().getExternalConnection(Helix.BOTTOM);
				Assert.False(bottom.isStretchy());
				// The bottom connector hangs below the bar, in line with its handle.
				host.editor.Click(O + bar.getHandleBox().x + 4, O + bar.getBar().getDistance() + 13, 2);
				// The double click must turn stretch on exactly once: a second toggle would leave
				// it off, and the length is then expected to be 0.
				Assert.True(bottom.isStretchy());
				Assert.Equal(0, bottom.getLength());
			}
		}

		[Fact]
		public void ASpringDraggedToANewPointIsRedrawnToIt()
		{
			SmartSpring spring = new SmartSpring(0);
			spring.setStart(new SpringHook { x = 0, top = 0, bottom = 10 });
			spring.setEnd(new SpringHook { x = 100, top = 0, bottom = 10 });
			// Before the drag, B follows the end hook at x 100.
			Assert.Equal(100, spring.getB().x);
			spring.setDragPoint(new drasalix.chess.geom.Point(40, 30));
			Assert.Equal(40, spring.getB().x);
			// B moves to the dragged x of 40, but the drag end's y is 10, the hooks' bottom, not
			// the 30 of the drag point.
			Assert.Equal(10, spring.getDragEnd().y);
		}

		[Fact]
		public void AVerticalBarsHandleCanBeHitAtAnyChainIndex()
		{
			using (Host host = new Host())
			{
				host.editor.addVBar();
				host.editor.addVBar();
				host.editor.addVBar();
				BarPiece third = Selected<BarPiece>(host.editor);
				// Clearing the selection first means the later isSelected can only come from the
				// click.
				host.editor.getBoard().clearSelection();
				drasalix.chess.geom.Rectangle handle = third.getHandleBox();
				// The click lands 2 pixels in from the handle's left edge and 1 pixel above its
				// bottom edge, so it is still inside the box.
				host.editor.Click(O + handle.x + 2, O + handle.y + handle.height - 1);
				Assert.True(third.isSelected());
			}
		}

		[Fact]
		public void ThePiecesListedAtAPointAreThoseDrawnThereOnTheOffsetLayers()
		{
			using (Host host = new Host())
			{
				host.editor.addVBar();
				BarPiece bar = Selected<BarPiece>(host.editor);
				drasalix.chess.geom.Rectangle handle = bar.getHandleBox();
				drasalix.chess.geom.Point2D onHandle = new drasalix.chess.geom.Point2D.Double(O + handle.x + 2, O + handle.y + 2);
				// The point includes the O offset used for clicks, while the transform is a new,
				// unconfigured one.
				Assert.True(host.editor.getBoard().getBase().getPiecesAtPoint(onHandle, new drasalix.chess.BoardTransform()).contains(bar));
			}
		}

		[Fact]
		public void AfterATopLeftBorderDragTheControlsStandAtTheirFixedPlaces()
		{
			using (Host host = new Host())
			{
				Button button = AddButton(host);
				// The top-left corner is the 18-pixel square at the inset, 10,10.
				host.editor.Drag(14, 14, 34, 29);
				// A drag from 14,14 to 34,29 must leave the button at the inset 10,10.
				Assert.Equal(new Point(O + 10, O + 10), button.Location);
			}
		}

		[Fact]
		public void WithNothingSelectedThePanelsCheckBoxesDoNothing()
		{
			using (Host host = new Host())
			{
				Button button = AddButton(host);
				ExternalConnection right = host.editor.getHelix().getConnectedObject(button).getExternalConnection(Helix.RIGHT);
				bool stretchy = right.isStretchy();
				host.editor.Click(O + 120, O + 10 + button.Height / 2);
				// Empty space in the design area, clear of the button's springs.
				host.editor.Click(O + 140, O + 90);
				CheckBox stretch = Find<CheckBox>(host.panel, "stretch");
				stretch.Checked = !stretch.Checked;
				// After the two clicks, toggling the checkbox must leave the right connection's
				// stretch unchanged.
				Assert.Equal(stretchy, right.isStretchy());
			}
		}

		[Fact]
		public void UserSettingsReadTheirTypesFileUnderTheKeySetWrites()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "drasalix", "FelixTests.properties");
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				// The file holds a comment line, a full triple, and a spaced single number, which
				// must read as red 200 with green and blue 0.
				File.WriteAllText(file, "# saved\ncolor.Edge=9,8,7\ncolor.Bar = 200\n");
				UserSettings settings = new UserSettings("FelixTests");
				Assert.Equal(Color.FromArgb(9, 8, 7), settings.getColor("Edge").get());
				Assert.Equal(Color.FromArgb(200, 0, 0), settings.getColor("Bar").get());
				// A key missing from the file yields null rather than a default colour.
				Assert.Null(settings.getColor("Selected"));
				settings.set("Selected", "1,2,3");
				Assert.Equal("1,2,3", settings.get("Selected"));
				settings.save();
				// A fresh instance reads the saved file, so the value set under Selected must come
				// back through getColor.
				Assert.Equal(Color.FromArgb(1, 2, 3), new UserSettings("FelixTests").getColor("Selected").get());
			}
			finally
			{
				// The finally block deletes the file even when an assertion fails.
				File.Delete(file);
			}
		}
	}
}
