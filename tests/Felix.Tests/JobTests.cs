/*
 * Tests the layout editor end to end. Each test creates a Host holding an Editor and a
 * ConnectionPanel and adds controls or bars. It drives the editor with clicks and drags in editor
 * pixels, then checks the helix connections, control bounds and panel labels that result. Find
 * looks up controls by name, Selected returns the first selected piece of a type, and AddButton
 * hosts a new Button in the editor. Piece coordinates are shifted by O before they are used as
 * pointer positions. The last test touches the user's real settings file and restores it
 * afterwards.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using drasalix.chess;
using drasalix.felix;
using drasalix.helix;
using drasalix.helix.core;
using drasalix.helix.net;
using Xunit;

namespace Felix.Tests
{
	/// <summary>
	/// One test a felix job, through an Editor and a ConnectionPanel wired as the example wires
	/// them. Points are editor pixels; the design area starts at O, its inset plus its border.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Added to piece coordinates to turn them into editor pixel positions, as the
		/// control-placement test checks.
		/// </summary>
		internal const int O = 19;

		/// <summary>
		/// Searches all descendants; indexing the first match throws when no control has that name.
		/// </summary>
		internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

		internal static T Selected<T>(Editor editor) where T : class
		{
			// Returns the first selected piece that is a T, or null when the selection holds none.
			PieceSetIterator i = editor.getBoard().getSelection().iterator();
			while (i.hasNext())
			{
				T piece = i.next() as T;
				if (piece != null)
					return piece;
			}
			return null;
		}

		internal static Button AddButton(Host host)
		{
			Button button = new Button();
			// The new button is wrapped as an FComponent and added to the editor; the tests then
			// read its piece from the selection.
			host.editor.addComponent(new FComponent(button), true);
			return button;
		}

		[Fact]
		public void TheExamplesMenuRunsTheEditorsJobs()
		{
			using (Form form = new FelixExample.ExampleForm())
			{
				form.Show();
				ToolStripItemCollection menu = ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems;
				Editor editor = form.Controls.OfType<Editor>().Single();
				// Menu items are used by position: item 0 must leave a selected bar, item 3 must
				// host a TextBox connected to the helix, and item 7 must remove it again.
				menu[0].PerformClick();
				Assert.NotNull(Selected<BarPiece>(editor));
				menu[3].PerformClick();
				TextBox hosted = editor.Controls.OfType<TextBox>().Single();
				Assert.NotNull(editor.getHelix().getConnectedObject(hosted));
				menu[7].PerformClick();
				Assert.Empty(editor.Controls.OfType<TextBox>());
			}
		}

		[Fact]
		public void AddedBarsJoinTheHelixAndTheSelectedOneIsShownInThePanel()
		{
			using (Host host = new Host())
			{
				// Each added bar becomes the selection, and the panel's name label follows it.
				host.editor.addHBar();
				BarPiece horizontal = Selected<BarPiece>(host.editor);
				Assert.Equal(HelixBar.HORIZONTAL, horizontal.getBar().getOrientation());
				Assert.Equal("Horizontal Bar", Find<Label>(host.panel, "name").Text);
				host.editor.addVBar();
				BarPiece vertical = Selected<BarPiece>(host.editor);
				Assert.Equal(HelixBar.VERTICAL, vertical.getBar().getOrientation());
				Assert.Equal("Vertical Bar", Find<Label>(host.panel, "name").Text);
				Assert.NotNull(host.editor.getHelix().getConnectedObject(horizontal.getBar()));
				Assert.NotNull(host.editor.getHelix().getConnectedObject(vertical.getBar()));
			}
		}

		[Fact]
		public void AnAddedControlIsPinnedInsideTheDesignAreaAndHandedToTheController()
		{
			using (Host host = new Host())
			{
				Button button = AddButton(host);
				ConnectedObject co = host.editor.getHelix().getConnectedObject(button);
				// A new control is held at a fixed left and a top of 10 inside the design area.
				Assert.True(co.getExternalConnection(Helix.LEFT).isFixedLength());
				Assert.Equal(10, co.getExternalConnection(Helix.TOP).getLength());
				Assert.Same(host.editor, button.Parent);
				// The control stands where its piece is drawn: the piece's box plus the area's origin.
				drasalix.chess.geom.Rectangle2D box = Selected<ComponentPiece>(host.editor).getBoundingBox();
				// Both checks place the button at O + 10 on each axis, because the piece box
				// starts at 10,10.
				Assert.Equal(new Point(O + (int)box.getX(), O + (int)box.getY()), button.Location);
				Assert.Equal(new Point(O + 10, O + 10), button.Location);
				Assert.Same(button, host.target);
				Assert.Equal("System.Windows.Forms.Button", Find<Label>(host.panel, "name").Text);
			}
		}

		[Fact]
		public void ASideClickedInTheEditorIsEditedInThePanel()
		{
			using (Host host = new Host())
			{
				Button button = AddButton(host);
				ExternalConnection right = host.editor.getHelix().getConnectedObject(button).getExternalConnection(Helix.RIGHT);
				// The right spring runs from the button's right edge to the area's, at its middle.
				host.editor.Click(O + 120, O + 10 + button.Height / 2);
				// The click lands on the right spring, so the panel edits the right side and shows
				// that it is attached to the border.
				Assert.Equal(Helix.RIGHT, host.panel.getEditSide());
				Assert.Equal("(right border)", Find<Label>(host.panel, "right").Text);
				Find<RadioButton>(host.panel, "fixedLength").Checked = true;
				Assert.True(right.isFixedLength());
				// Typing whole numbers into the value and flexibility boxes writes them to the
				// connection at once.
				Find<TextBox>(host.panel, "value").Text = "30";
				Find<TextBox>(host.panel, "flexibility").Text = "3";
				Assert.Equal(30, right.getLength());
				Assert.Equal(3, right.getFlexibility());
				// Text that is no whole number yet, or a length that setLength refuses, leaves the
				// connection as it was.
				Find<TextBox>(host.panel, "value").Text = "-";
				Assert.Equal(30, right.getLength());
				Find<TextBox>(host.panel, "value").Text = "7000";
				Assert.Equal(30, right.getLength());
			}
		}

		[Fact]
		public void DraggingAControlMovesIt()
		{
			using (Host host = new Host())
			{
				Button button = AddButton(host);
				// Pressed inside the button, away from its rim and its menu box.
				host.editor.Drag(O + 40, O + 22, O + 60, O + 32);
				// The drag moves 20 right and 10 down, so the button goes from O + 10, O + 10 to O
				// + 30, O + 20.
				Assert.Equal(new Point(O + 30, O + 20), button.Location);
			}
		}

		[Fact]
		public void DeleteRemovesEverySelectedControlAndBar()
		{
			using (Host host = new Host())
			{
				Button first = AddButton(host);
				ComponentPiece firstPiece = Selected<ComponentPiece>(host.editor);
				Button second = AddButton(host);
				host.editor.addHBar();
				BarPiece bar = Selected<BarPiece>(host.editor);
				// The bar is the selection after addHBar; selecting the first piece as well means
				// delete removes the first button and the bar, while the unselected second button
				// stays.
				firstPiece.select();
				host.editor.deleteSelected();
				Assert.Null(first.Parent);
				Assert.Null(host.editor.getHelix().getConnectedObject(first));
				Assert.Null(host.editor.getHelix().getConnectedObject(bar.getBar()));
				Assert.Same(host.editor, second.Parent);
			}
		}

		[Fact]
		public void PackShrinksTheAreaToTheLayoutsPreferredSize()
		{
			using (Host host = new Host())
			{
				AddButton(host);
				Size preferred = host.editor.getHelix().getPreferredSize();
				// Pack sets the viewable area to the helix's preferred size, which here is under
				// the default 150 width.
				host.editor.pack();
				Assert.Equal(preferred.Width, host.editor.getViewableWidth());
				Assert.Equal(preferred.Height, host.editor.getViewableHeight());
				Assert.True(preferred.Width < 150);
			}
		}

		[Fact]
		public void ANewLayoutDropsTheControlsBarsAndHelix()
		{
			using (Host host = new Host())
			{
				Button button = AddButton(host);
				Helix old = host.editor.getHelix();
				host.editor.addVBar();
				// newLayout replaces the helix and detaches every hosted control, and a button
				// added afterwards joins the new helix.
				host.editor.newLayout();
				Assert.NotSame(old, host.editor.getHelix());
				Assert.Null(button.Parent);
				Assert.Null(host.editor.getHelix().getConnectedObject(button));
				Assert.NotNull(host.editor.getHelix().getConnectedObject(AddButton(host)));
			}
		}

		[Fact]
		public void WriteSavesTheHelixToAFile()
		{
			using (Host host = new Host())
			{
				AddButton(host);
				host.editor.addHBar();
				// A temporary file, removed in the finally block whether or not the checks pass.
				string file = Path.GetTempFileName();
				try
				{
					host.editor.write(file);
					using (FileStream stream = File.OpenRead(file))
						Assert.IsType<Helix>(new BinaryFormatter().Deserialize(stream));
				}
				finally
				{
					File.Delete(file);
				}
			}
		}

		/// <summary>
		/// A second button at 60,60, then the first one added at 20,20 and selected, whose rim is
		/// selected through its menu button.
		/// </summary>
		private static Button[] TwoButtonsWithTheFirstRimSelected(Host host)
		{
			Button other = AddButton(host);
			// The other button is held at left 60 and top 60 through the builder, and updateHelix
			// applies that before the next button is added.
			host.editor.getBuilder().fix(other, Helix.LEFT, 60);
			host.editor.getBuilder().fix(other, Helix.TOP, 60);
			host.editor.updateHelix();
			Button button = AddButton(host);
			// This click hits the menu box of the newly added, selected button and selects its
			// rim.
			host.editor.Click(O + 37, O + 17);
			Assert.True(Selected<ComponentPiece>(host.editor).getRim().isSelected());
			// Index 0 is the rim-selected button and index 1 the other one.
			return new[] { button, other };
		}

		[Fact]
		public void DraggingARimEdgeOntoAnotherControlJustifiesThem()
		{
			using (Host host = new Host())
			{
				Button[] buttons = TwoButtonsWithTheFirstRimSelected(host);
				// From the rim's left edge, beside the button's middle, onto the other button.
				host.editor.Drag(O + 17, O + 31, O + 120, O + 75);
				JustifyGroup group = host.editor.getHelix().getInternalConnection(buttons[0], HComponent.HORIZONTAL).getJustifyGroup();
				Assert.NotNull(group);
				Assert.Same(group, host.editor.getHelix().getInternalConnection(buttons[1], HComponent.HORIZONTAL).getJustifyGroup());
				// Both buttons share one justify group of two members.
				Assert.Equal(2, group.size());
				// A new layout takes the group's piece off the board with its members.
				BoardLayer connections = Selected<ComponentPiece>(host.editor).getRim().getBoardLayer();
				host.editor.newLayout();
				// The connection layer, taken before newLayout, must hold no JustifyPiece
				// afterwards.
				PieceSetIterator i = connections.iterator();
				while (i.hasNext())
					Assert.IsNotType<JustifyPiece>(i.next());
			}
		}

		[Fact]
		public void DraggingARimCornerResizesTheControl()
		{
			using (Host host = new Host())
			{
				Button button = TwoButtonsWithTheFirstRimSelected(host)[0];
				Size size = button.Size;
				// Dragging the rim corner 20 right and 10 down grows the button by the same
				// amounts.
				host.editor.Drag(O + 98, O + 46, O + 118, O + 56);
				Assert.Equal(new Size(size.Width + 20, size.Height + 10), button.Size);
			}
		}

		[Fact]
		public void DraggingASpringOntoAnotherControlConnectsTheSide()
		{
			using (Host host = new Host())
			{
				Button[] buttons = TwoButtonsWithTheFirstRimSelected(host);
				// The bottom spring, below the button's middle, dropped just inside the other's top.
				host.editor.Drag(O + 57, O + 70, O + 90, O + 62);
				ExternalConnection bottom = host.editor.getHelix().getConnectedObject(buttons[0]).getExternalConnection(Helix.BOTTOM);
				// The bottom connection now points at the other button's top side, and the panel
				// label shows that button's type name.
				Assert.Same(host.editor.getHelix().getConnectedObject(buttons[1]), bottom.getConnectToObject());
				Assert.Equal(Helix.TOP, bottom.getConnectionSide());
				Assert.Equal("System.Windows.Forms.Button", Find<Label>(host.panel, "bottom").Text);
			}
		}

		[Fact]
		public void DraggingABarHandleMovesABarWithAFixedSide()
		{
			using (Host host = new Host())
			{
				host.editor.addHBar();
				BarPiece bar = Selected<BarPiece>(host.editor);
				ExternalConnection top = bar.getConnectedObject().getExternalConnection(Helix.TOP);
				// A fixed, non-stretchy top lets the drag set the bar's distance; updateHelix
				// applies it before the distance is read.
				top.setLengthType(Connection.FIXED_LENGTH);
				top.setStretchy(false);
				host.editor.updateHelix();
				int distance = bar.getBar().getDistance();
				// The press is 4 pixels into the handle box at the bar's height and the drag goes
				// 30 down, so the distance and the top length both grow by 30.
				host.editor.Drag(O + bar.getHandleBox().x + 4, O + distance, O + bar.getHandleBox().x + 4, O + distance + 30);
				Assert.Equal(distance + 30, bar.getBar().getDistance());
				Assert.Equal(distance + 30, top.getLength());
			}
		}

		[Fact]
		public void DraggingTheBorderResizesTheDesignArea()
		{
			using (Host host = new Host())
			{
				// The right border runs down from 30, beyond the 150-wide area and its left border.
				host.editor.Drag(O + 154, 60, O + 184, 60);
				// The 30-pixel drag widens the 150 area to 180, and the height stays 100.
				Assert.Equal(180, host.editor.getViewableWidth());
				Assert.Equal(100, host.editor.getViewableHeight());
			}
		}

		[Fact]
		public void ColoursSetThroughColorsAreSavedInTheUserSettings()
		{
			drasalix.chess.graphics.CColor old = Colors.bar();
			// The user's own settings file, put back as it was found, or removed if it was absent.
			string file = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "drasalix", "felix.properties");
			byte[] found = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				// setColor updates the colour in memory and writes it to the settings named
				// "felix", which a fresh UserSettings reads back.
				Colors.setColor("Bar", new drasalix.chess.graphics.CColor(1, 2, 3));
				Assert.Equal(Color.FromArgb(1, 2, 3), Colors.bar().get());
				Assert.Equal(Color.FromArgb(1, 2, 3), new drasalix.util.UserSettings("felix").getColor("Bar").get());
			}
			finally
			{
				// The old colour is set back first, then the settings file is restored byte for
				// byte or deleted.
				Colors.setColor("Bar", old);
				if (found == null)
					File.Delete(file);
				else
					File.WriteAllBytes(file, found);
			}
		}
	}
}
