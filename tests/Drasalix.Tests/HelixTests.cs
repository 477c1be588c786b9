using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using drasalix.helix;
using drasalix.helix.core;
using drasalix.helix.net;
using Xunit;

namespace Drasalix.Tests
{
	/// <summary>The helix engine through its two layout managers.</summary>
	public class HelixTests
	{
		static Panel Container(params Control[] controls)
		{
			Panel container = new Panel();
			container.Size = new Size(300, 100);
			container.Controls.AddRange(controls);
			return container;
		}

		[Fact]
		public void NetLayoutVerbsArrangeControls()
		{
			Box a = new Box(), b = new Box();
			b.MinimumSize = new Size(12, 8);
			Panel container = Container(a, b);
			HelixNetLayout layout = new HelixNetLayout();
			layout.add(a);
			layout.add(b);
			layout.connect(a, Helix.RIGHT, b, Helix.LEFT);
			layout.fix(a, Helix.RIGHT, 5);
			layout.minimum(b, Helix.WIDTH);
			layout.spring(b, Helix.RIGHT);
			layout.layoutContainer(container);
			// new objects start 10 from the left and top at their preferred size
			Assert.Equal(new Rectangle(10, 10, 30, 15), a.Bounds);
			// the fixed gap was mirrored onto b's left side, which links back to a
			Assert.Equal(new Rectangle(45, 10, 12, 15), b.Bounds);
			Assert.Equal(5, layout.getExternalConnection(b, Helix.LEFT).Length);
			// the bottom spring keeps its preferred gap: margin 3 + border padding 3
			Assert.Equal(new Size(57, 31), layout.getMinimumSize());
			// a horizontal side never joins a vertical one, whichever way round
			Assert.Throws<HelixRuntimeException>(() => layout.connect(a, Helix.LEFT, b, Helix.TOP));
			Assert.Throws<HelixRuntimeException>(() => layout.connectOneWay(a, Helix.BOTTOM, b, Helix.LEFT));
			// a control that a replacement is swapping in is not registered a second time
			layout.replacing = new HComponent(a);
			layout.add(a);
			layout.replacing = null;

			layout.removeLayoutComponent(b);
			Assert.Null(layout.getConnectedObject(b));
			Assert.Null(layout.getExternalConnection(a, Helix.RIGHT).ConnectToObject);
			// a now has fixed gaps to both borders and nothing to stretch
			layout.layoutContainer(container);
			Assert.True(layout.getHelix().getHorizontalErrors().Contains(layout.getConnectedObject(a)));
			Assert.False(layout.getHelix().getVerticalErrors().Contains(layout.getConnectedObject(a)));
			layout.removeLayoutComponent(a);
			Assert.Null(layout.getConnectedObject(a));
		}

		[Fact]
		public void LayoutWithConstraintsAndGuides()
		{
			Box box = new Box();
			HContainer container = new HContainer(Container());
			HComponent component = new HComponent(box);
			container.add(component);
			HelixLayout layout = new HelixLayout();
			// the constraints reach all four sides through a one-object HelixGroup
			layout.addLayoutComponent(component, RapidLayoutConstraints.EXTERNAL_SPRINGS);
			layout.layoutContainer(container);
			Assert.Equal(new Rectangle(135, 42, 30, 15), box.Bounds);

			HelixBar guide = layout.addVerticalGuide();
			layout.connect(component, Helix.LEFT, guide);
			layout.fix(component, Helix.LEFT, 4);
			layout.layoutContainer(container);
			Assert.Equal(guide.Distance + 4, box.Left);
			// an empty gap before a guide prefers 28; the right spring prefers 6
			Assert.Equal(28 + 4 + 30 + 6, layout.preferredLayoutSize(container).Width);
		}

		[Fact]
		public void GroupVerbsBuildAColumn()
		{
			Box a = new Box(), b = new Box(), c = new Box();
			b.Preferred = new Size(50, 15);
			Panel container = Container(a, b, c);
			container.Height = 101;
			HelixNetLayout layout = new HelixNetLayout();
			layout.add(a);
			layout.add(b);
			layout.add(c);
			HelixGroup column = new HelixGroup(layout, a, b, c);
			column.setColumns(1);
			column.connect();
			column.spring(Helix.TOP);
			column.spring(Helix.BOTTOM);
			column.fix(Helix.BETWEEN, 4);
			column.makeWidthsEqual();
			layout.layoutContainer(container);
			// 101 - 3 x 15 - 2 x 4 leaves 48 for the springs above and below
			Assert.Equal(new Rectangle(10, 24, 50, 15), a.Bounds);
			Assert.Equal(43, b.Top);
			Assert.Equal(new Rectangle(10, 62, 50, 15), c.Bounds);
		}

		[Fact]
		public void PreferredGapOnEachSideUsesThatSidesMargins()
		{
			Box first = new Box(), second = new Box();
			first.Margin = new Padding(1, 4, 9, 6);
			second.Margin = new Padding(2, 5, 20, 7);
			Panel container = Container(first, second);
			HelixNetLayout layout = new HelixNetLayout();
			layout.add(first);
			layout.add(second);
			layout.connect(first, Helix.RIGHT, second, Helix.LEFT);
			layout.connect(first, Helix.BOTTOM, second, Helix.TOP);
			ConnectedObject co = layout.getConnectedObject(first);
			Assert.Equal(9 + 2, co.getPreferredLength(Helix.RIGHT));
			Assert.Equal(6 + 5, co.getPreferredLength(Helix.BOTTOM));
			// an item whose object is not an HComponent adds no margin, beside the border or an item
			ConnectedObject none = new ConnectedObject(new HelixComponent(null));
			Assert.Equal(0, Preferred.getPreferredLength(none, null, Helix.RIGHT));
			Assert.Equal(9, Preferred.getPreferredLength(co, none, Helix.RIGHT));
		}

		[Fact]
		public void HorizontalGuideStretchesAboveAndKeepsItsGapBelow()
		{
			HelixLayout layout = new HelixLayout();
			HelixBar guide = layout.addHorizontalGuide();
			HContainer container = new HContainer(Container());
			// an empty gap next to a guide prefers 28; the spring above takes the rest
			layout.layoutContainer(container);
			Assert.Equal(100 - 28, guide.Distance);
			// once the last guide has gone, its chain no longer sizes the layout
			layout.getHelix().remove(layout.getHelix().getConnectedObject(guide));
			Assert.Equal(new Size(0, 0), layout.preferredLayoutSize(container));
		}

		[Fact]
		public void SetSupportCloneKeepsItsOwnItemsAndTakesAddsByReflection()
		{
			SupportClass.HashSetSupport set = new SupportClass.HashSetSupport();
			set.Add("a");
			SupportClass.HashSetSupport clone = (SupportClass.HashSetSupport) set.Clone();
			clone.Add("b");
			set.Add("c");
			Assert.Equal(new object[] {"a", "b"}, clone.ToArray());
			// the set's own Add answers whether the item was new
			Assert.True(SupportClass.ICollectionSupport.Add(set, "d"));
			Assert.False(SupportClass.ICollectionSupport.AddAll(set, new object[] {"a", "d"}));
			Assert.Equal(new object[] {"a", "c", "d"}, set.ToArray());
		}

		[Fact]
		public void AHelixReadBackFromAStreamBuildsItsChainsAgain()
		{
			HelixLayout layout = new HelixLayout();
			layout.addHorizontalGuide();
			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, layout.getHelix());
				stream.Position = 0;
				Helix copy = (Helix) formatter.Deserialize(stream);
				Assert.Equal(layout.getHelix().getPreferredSize(), copy.getPreferredSize());
			}
		}

		[Fact]
		public void LayoutWithHoldKeepsTheDraggedControlWhereItWasDropped()
		{
			Box box = new Box();
			Panel container = Container(box);
			HelixNetLayout layout = new HelixNetLayout();
			layout.add(box);
			layout.layoutContainer(container);
			Assert.Equal(10, box.Left);
			box.Location = new Point(50, 30);
			layout.getHelix().layoutWithHold(container.Size, box);
			Assert.Equal(new Point(50, 30), box.Location);
			Assert.Equal(50, layout.getExternalConnection(box, Helix.LEFT).Length);
			Assert.False(layout.isLayingOut());
		}
	}
}
