/*
 * Tests RapidLayoutPanel by building a panel of Box controls with known preferred sizes, attaching
 * Connections to each, running the layout and checking the bounds that result. Conn assembles a
 * Connections from up to six parts, and Ext makes a connection to the panel border. The worked
 * numbers in the asserts follow from the 300 by 100 panel, the default 30 by 15 preferred size and
 * the 3-pixel margins. Later tests cover guides, aligners, collapse, removal, packing and the
 * serial check.
 */
using System.Drawing;
using System.Windows.Forms;
using Drasalix.RapidLayout;
using Xunit;
using HorizontalAlignment = Drasalix.RapidLayout.HorizontalAlignment;

namespace Drasalix.Tests
{
	/// <summary>A control with a set preferred size, so that positions can be worked out.</summary>
	public class Box : Control
	{
		/// <summary>
		/// Public so that a test can change it before layout; most worked positions below assume
		/// the 30 by 15 default.
		/// </summary>
		public Size Preferred = new Size(30, 15);
		public override Size GetPreferredSize(Size proposedSize) { return Preferred; }
	}

	/// <summary>
	/// RapidLayoutPanel jobs. The panel lays out only behind a valid serial, which these tests do
	/// not have, so after SetConnections they run the panel's own HelixNetLayout as OnLayout does.
	/// </summary>
	public class PanelTests
	{
		/// <summary>
		/// The panel is 300 wide and 100 high unless a test resizes it.
		/// </summary>
		internal static RapidLayoutPanel Panel(params Control[] controls)
		{
			RapidLayoutPanel panel = new RapidLayoutPanel();
			panel.Size = new Size(300, 100);
			panel.Controls.AddRange(controls);
			return panel;
		}

		internal static void Layout(RapidLayoutPanel panel)
		{
			panel.GetHelixLayout().layoutContainer(panel);
		}

		internal static Connections Conn(ExternalConnection left, ExternalConnection top, ExternalConnection right, ExternalConnection bottom, InternalConnection width, InternalConnection height)
		{
			Connections c = new Connections();
			// A null part keeps whatever default the new Connections has for that side.
			if (left != null) c.Left = left;
			if (top != null) c.Top = top;
			if (right != null) c.Right = right;
			if (bottom != null) c.Bottom = bottom;
			if (width != null) c.Width = width;
			if (height != null) c.Height = height;
			return c;
		}

		static ExternalConnection Ext(Constraint constraint, Side side, int length)
		{
			// No component is given, so the connection runs to the panel border on the given side.
			return new ExternalConnection(constraint, side, length);
		}

		[Fact]
		public void ConnectionsToTheBorderTakeEachConstraintKind()
		{
			Box fixedLeft = new Box(), centred = new Box(), minimum = new Box(), fixedSprings = new Box();
			minimum.MinimumSize = new Size(12, 8);
			RapidLayoutPanel panel = Panel(fixedLeft, centred, minimum, fixedSprings);
			// fixed gap and width, preferred top gap (margin 3 + border padding 3) and height
			panel.SetConnections(fixedLeft, Conn(Ext(Constraint.FixedLength, Side.Left, 10), Ext(Constraint.PreferredLength, Side.Top, 0),
				Ext(Constraint.Spring, Side.Right, 0), null, new InternalConnection(Constraint.FixedLength, 40), new InternalConnection(Constraint.PreferredLength)));
			// springs on both sides centre the preferred width
			panel.SetConnections(centred, Conn(Ext(Constraint.Spring, Side.Left, 0), Ext(Constraint.FixedLength, Side.Top, 30),
				Ext(Constraint.Spring, Side.Right, 0), null, new InternalConnection(Constraint.PreferredLength), null));
			// a minimum gap is 0 and a minimum width is the control's minimum size
			panel.SetConnections(minimum, Conn(Ext(Constraint.MinimumLength, Side.Left, 0), Ext(Constraint.FixedLength, Side.Top, 50),
				Ext(Constraint.SpringAndMinimumLength, Side.Right, 0), null, new InternalConnection(Constraint.MinimumLength), null));
			// two springs with fixed lengths share the spare space evenly
			panel.SetConnections(fixedSprings, Conn(Ext(Constraint.SpringAndFixedLength, Side.Left, 20), Ext(Constraint.FixedLength, Side.Top, 70),
				Ext(Constraint.SpringAndFixedLength, Side.Right, 20), null, new InternalConnection(Constraint.FixedLength, 40), null));
			Layout(panel);
			// fixedLeft takes its left 10 and width 40 as fixed, and its top 6 and height 15 from
			// preferred values.
			Assert.Equal(new Rectangle(10, 6, 40, 15), fixedLeft.Bounds);
			// For centred, the spare 300 minus 30 splits evenly between the two springs, so its
			// left is 135.
			Assert.Equal(new Rectangle(135, 30, 30, 15), centred.Bounds);
			// minimum gets a minimum left gap of 0, a width of its minimum 12 and the default
			// height 15.
			Assert.Equal(new Rectangle(0, 50, 12, 15), minimum.Bounds);
			// For fixedSprings, 300 minus the 40 width leaves 260, shared as 130 on each side.
			Assert.Equal(130, fixedSprings.Left);
		}

		[Fact]
		public void ControlsConnectedToEachOtherShareTheSpringSpace()
		{
			Box a = new Box(), b = new Box();
			RapidLayoutPanel panel = Panel(a, b);
			// a's right and b's left point at each other with a preferred gap.
			panel.SetConnections(a, Conn(Ext(Constraint.FixedLength, Side.Left, 10), null, new ExternalConnection(b, Constraint.PreferredLength, Side.Left), null,
				new InternalConnection(Constraint.FixedLength, 40), null));
			panel.SetConnections(b, Conn(new ExternalConnection(a, Constraint.PreferredLength, Side.Right), null, Ext(Constraint.Spring, Side.Right, 0), null,
				new InternalConnection(Constraint.Spring), null));
			Layout(panel);
			// the preferred gap is a's right margin plus b's left margin
			Assert.Equal(56, b.Left);
			// a ends at 10 + 40 = 50 and b starts at 56; the 244 left over is shared by b's spring
			// width and its right spring, 122 each, so 56 + 122 + 122 = 300.
			Assert.Equal(122, b.Width);
			// The connection set on a's right keeps b as its component after layout.
			Assert.Same(b, panel.GetConnections(a).Right.Component);
		}

		[Fact]
		public void GuideRemovedAndAddedAgainGivesItsConnectionsBack()
		{
			Box above = new Box(), below = new Box();
			RapidLayoutPanel panel = Panel(above, below);
			HorizontalGuide guide = new HorizontalGuide();
			panel.HorizontalGuides.Add(guide);
			panel.SetConnections(above, Conn(null, Ext(Constraint.FixedLength, Side.Top, 10), null, new ExternalConnection(guide, Constraint.FixedLength, Side.Top, 5),
				null, new InternalConnection(Constraint.FixedLength, 20)));
			panel.SetConnections(below, Conn(null, new ExternalConnection(guide, Constraint.FixedLength, Side.Bottom, 5), null, Ext(Constraint.Spring, Side.Bottom, 0), null, null));
			Layout(panel);
			// the guide's rigid bottom gap is the chain below it: 5 + 15 + the spring's natural 6
			Assert.Equal(74, guide.Distance);
			// below's top is the guide's 74 plus the fixed 5.
			Assert.Equal(79, below.Top);

			// Removing the guide unlinks below's top from it, and the fixed 5 is then measured
			// from the panel's top border.
			panel.HorizontalGuides.Remove(guide);
			Layout(panel);
			Assert.Null(panel.GetConnections(below).Top.Component);
			Assert.Equal(5, below.Top);

			// Adding the same guide back restores below's link, so its top is 79 again.
			panel.HorizontalGuides.Add(guide);
			Layout(panel);
			Assert.Same(guide, panel.GetConnections(below).Top.Component);
			Assert.Equal(79, below.Top);
		}

		[Fact]
		public void GuideRemovedAndAddedAgainGivesTheGuideHungFromItItsLinkBack()
		{
			Box below = new Box();
			RapidLayoutPanel panel = Panel(below);
			panel.Size = new Size(300, 200);
			HorizontalGuide upper = new HorizontalGuide(), lower = new HorizontalGuide();
			panel.HorizontalGuides.Add(upper);
			panel.HorizontalGuides.Add(lower);
			// Each guide points at the other with a fixed 30, so lower sits 30 below upper.
			upper.Bottom = new ExternalConnection(lower, Constraint.FixedLength, Side.Top, 30);
			lower.Top = new ExternalConnection(upper, Constraint.FixedLength, Side.Bottom, 30);
			panel.SetConnections(below, Conn(null, new ExternalConnection(lower, Constraint.FixedLength, Side.Bottom, 5), null, Ext(Constraint.Spring, Side.Bottom, 0), null, null));
			Layout(panel);
			int upperDistance = upper.Distance, lowerDistance = lower.Distance;
			Assert.Equal(30, lowerDistance - upperDistance);

			// With upper gone, lower's top connection loses its component.
			panel.HorizontalGuides.Remove(upper);
			Layout(panel);
			Assert.Null(lower.Top.Component);

			// Re-adding upper must restore lower's link and both distances as measured before.
			panel.HorizontalGuides.Add(upper);
			Layout(panel);
			Assert.Same(upper, lower.Top.Component);
			Assert.Equal(upperDistance, upper.Distance);
			Assert.Equal(lowerDistance, lower.Distance);
		}

		[Theory]
		[InlineData(HorizontalAlignment.LeftAlign, 10, 30)]
		[InlineData(HorizontalAlignment.RightAlign, 30, 30)]
		[InlineData(HorizontalAlignment.CenterAlign, 20, 30)]
		[InlineData(HorizontalAlignment.Justify, 10, 50)]
		public void AlignerPlacesEachMemberInTheWidestWidth(HorizontalAlignment alignment, int x, int width)
		{
			Box narrow = new Box(), wide = new Box();
			wide.Preferred = new Size(50, 15);
			RapidLayoutPanel panel = Panel(narrow, wide);
			panel.SetConnections(narrow, Conn(Ext(Constraint.FixedLength, Side.Left, 10), Ext(Constraint.FixedLength, Side.Top, 10), null, null, null, null));
			panel.SetConnections(wide, Conn(Ext(Constraint.FixedLength, Side.Left, 10), new ExternalConnection(narrow, Constraint.FixedLength, Side.Bottom, 5), null, null, null, null));
			HorizontalAligner aligner = new HorizontalAligner(alignment);
			aligner.Controls.Add(narrow);
			aligner.Controls.Add(wide);
			panel.HorizontalAligners.Add(aligner);
			Layout(panel);
			// narrow is 30 wide in a span of 50: left alignment gives 10, right gives 60 - 30 =
			// 30, centre gives 10 + 10 = 20, and justify stretches it to 10 with width 50.
			Assert.Equal(x, narrow.Left);
			Assert.Equal(width, narrow.Width);
			// wide's top is narrow's bottom, 25, plus 5.
			Assert.Equal(new Rectangle(10, 30, 50, 15), wide.Bounds);
		}

		[Fact]
		public void VerticalAlignerStretchesAndSkipsAnEntryWithoutControl()
		{
			Box low = new Box(), tall = new Box();
			tall.Preferred = new Size(30, 40);
			RapidLayoutPanel panel = Panel(low, tall);
			panel.SetConnections(low, Conn(Ext(Constraint.FixedLength, Side.Left, 10), Ext(Constraint.FixedLength, Side.Top, 10), null, null, null, null));
			panel.SetConnections(tall, Conn(Ext(Constraint.FixedLength, Side.Left, 50), Ext(Constraint.FixedLength, Side.Top, 10), null, null, null, null));
			VerticalAligner aligner = new VerticalAligner(VerticalAlignment.Justify);
			// an entry as a collection editor makes it, with no control yet
			aligner.Controls.Add(new AlignerControl());
			aligner.Controls.Add(low);
			aligner.Controls.Add(tall);
			panel.VerticalAligners.Add(aligner);
			Layout(panel);
			// Justify stretches low to tall's height of 40, and the entry with no control is
			// skipped without an error.
			Assert.Equal(new Rectangle(10, 10, 30, 40), low.Bounds);
		}

		[Fact]
		public void AlignerEmptiedAndFilledAgainEqualisesItsNewMembers()
		{
			Box first = new Box(), second = new Box(), third = new Box(), fourth = new Box();
			first.Preferred = new Size(50, 15);
			second.Preferred = new Size(70, 15);
			third.Preferred = new Size(60, 15);
			fourth.Preferred = new Size(90, 15);
			RapidLayoutPanel panel = Panel(first, second, third, fourth);
			panel.SetConnections(third, Conn(Ext(Constraint.FixedLength, Side.Left, 10), Ext(Constraint.FixedLength, Side.Top, 10), null, null, null, null));
			panel.SetConnections(fourth, Conn(Ext(Constraint.FixedLength, Side.Left, 10), Ext(Constraint.FixedLength, Side.Top, 40), null, null, null, null));
			HorizontalAligner aligner = new HorizontalAligner(HorizontalAlignment.Justify);
			aligner.Controls.Add(first);
			aligner.Controls.Add(second);
			// The aligner joins the panel while it holds first and second, then is emptied and
			// refilled before layout.
			panel.HorizontalAligners.Add(aligner);
			aligner.Controls.Remove(first);
			aligner.Controls.Remove(second);
			aligner.Controls.Add(third);
			aligner.Controls.Add(fourth);
			Layout(panel);
			// Both take 90, the widest current member; the removed members' 50 and 70 no longer
			// count.
			Assert.Equal(90, third.Width);
			Assert.Equal(90, fourth.Width);
		}

		[Fact]
		public void RemovingAControlWithoutConnectionsLeavesBorderLinksAlone()
		{
			Box box = new Box(), stranger = new Box();
			RapidLayoutPanel panel = Panel(box, stranger);
			// the left side hangs from the right border
			panel.SetConnections(box, Conn(Ext(Constraint.FixedLength, Side.Right, 100), Ext(Constraint.FixedLength, Side.Top, 10),
				Ext(Constraint.Spring, Side.Right, 0), null, null, null));
			// stranger has no connections, so removing it must leave box's left connection on
			// Side.Right.
			panel.Controls.Remove(stranger);
			Assert.Equal(Side.Right, panel.GetConnections(box).Left.Side);
		}

		[Fact]
		public void PackSizesTheFormToThePreferredLayout()
		{
			Box box = new Box();
			box.Preferred = new Size(200, 60);
			RapidLayoutPanel panel = Panel(box);
			Form form = new Form();
			form.Controls.Add(panel);
			// no connections yet: a proposal outside 10..5000 gives 200 x 100
			Assert.Equal(new Size(200, 100), panel.GetPreferredSize(new Size(3000, 4)));
			// Across, 10 + 200 + 10 = 220; down, 20 + 60 + 5 = 85.
			panel.SetConnections(box, Conn(Ext(Constraint.FixedLength, Side.Left, 10), Ext(Constraint.FixedLength, Side.Top, 20),
				Ext(Constraint.SpringAndFixedLength, Side.Right, 10), Ext(Constraint.FixedLength, Side.Bottom, 5), null, null));
			Assert.Equal(new Size(220, 85), panel.GetPreferredSize(new Size(300, 100)));

			// PackResizable sets the form's client size to the preferred size and leaves AutoSize
			// off.
			panel.PackResizable();
			Assert.Equal(new Size(220, 85), form.ClientSize);
			Assert.False(form.AutoSize);

			// Pack instead makes the form size itself with GrowAndShrink, with the panel docked to
			// fill it.
			panel.Pack();
			Assert.True(form.AutoSize);
			Assert.Equal(AutoSizeMode.GrowAndShrink, form.AutoSizeMode);
			Assert.Equal(DockStyle.Fill, panel.Dock);
		}

		[Fact]
		public void CollapsedControlGivesBackItsSpace()
		{
			Box a = new Box(), b = new Box();
			RapidLayoutPanel panel = Panel(a, b);
			panel.SetConnections(a, Conn(Ext(Constraint.FixedLength, Side.Left, 10), null, new ExternalConnection(b, Constraint.FixedLength, Side.Left, 5), null, null, null));
			panel.SetConnections(b, Conn(new ExternalConnection(a, Constraint.FixedLength, Side.Right, 5), null, Ext(Constraint.Spring, Side.Right, 0), null, null, null));
			Layout(panel);
			// a spans 10 to 40 at the default width of 30, so b starts at 40 + 5 = 45.
			Assert.Equal(45, b.Left);
			// Once a is collapsed it is hidden and its 30 pixels drop out, so b starts at 10 + 5 =
			// 15.
			panel.SetCollapsed(a, true);
			Layout(panel);
			Assert.False(a.Visible);
			Assert.Equal(15, b.Left);
		}

		[Theory]
		[InlineData(null)]
		[InlineData("0JA00001")]
		[InlineData("1JA-00001-12")]
		[InlineData("0JA-0001-12")]
		[InlineData("0JA-00001-ZZ")]
		public void LayoutStaysOffWithoutAValidSerial(string serial)
		{
			Box box = new Box();
			box.Location = new Point(50, 50);
			RapidLayoutPanel panel = Panel(box);
			panel.SerialNumber = serial;
			panel.SetConnections(box, Conn(Ext(Constraint.FixedLength, Side.Left, 10), null, null, null, null, null));
			// With no accepted serial, PerformLayout leaves the box at its hand-set 50, while
			// running the panel's layout directly still places it at the fixed 10.
			panel.PerformLayout();
			Assert.Equal(50, box.Left);
			Layout(panel);
			Assert.Equal(10, box.Left);
		}
	}
}
