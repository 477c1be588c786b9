/*
 * Tests the designer side of the layout library. Type converters must turn connections, guides and
 * aligners into InstanceDescriptors that rebuild the value. ControlBehavior.GetBehavior must
 * choose a behaviour from the control's type, its AutoSize flag or its own RapidLayoutControl
 * implementation. Describe runs a value through its TypeDescriptor converter for the converter
 * test.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Drasalix.RapidLayout;
using Drasalix.RapidLayout.Behavior;
using Xunit;
using HorizontalAlignment = Drasalix.RapidLayout.HorizontalAlignment;

namespace Drasalix.Tests
{
	/// <summary>A control whose preferred size only echoes its size.</summary>
	public class EchoControl : Control
	{
		/// <summary>
		/// Returning the current size means the control offers no preferred size of its own; the
		/// behaviour test expects NoPreferredBehavior for it.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize) { return Size; }
	}

	public class OwnBehaviorControl : Control, RapidLayoutControl
	{
		/// <summary>
		/// Static, so every instance returns the same behaviour object; the test checks that
		/// GetBehavior hands back exactly this one.
		/// </summary>
		internal static ControlBehavior Behavior = new DefaultBehavior();
		public ControlBehavior GetRapidLayoutControlBehavior() { return Behavior; }
	}

	/// <summary>Designer support: type converters and control behaviours.</summary>
	public class DesignTests
	{
		static InstanceDescriptor Describe(object value)
		{
			// The cast throws if the converter returns anything other than an InstanceDescriptor;
			// Invoke on the result rebuilds the value.
			return (InstanceDescriptor)TypeDescriptor.GetConverter(value).ConvertTo(value, typeof(InstanceDescriptor));
		}

		[Fact]
		public void ConvertersGiveDescriptorsThatRebuildTheValue()
		{
			Button target = new Button();
			// A connection to a control must carry its component, constraint, length and drag lock
			// through the descriptor.
			ExternalConnection locked = (ExternalConnection)Describe(new ExternalConnection(target, Constraint.FixedLength, Side.Left, 7, DragLock.Locked)).Invoke();
			Assert.Same(target, locked.Component);
			Assert.Equal(Constraint.FixedLength, locked.Constraint);
			Assert.Equal(7, locked.Length);
			Assert.Equal(DragLock.Locked, locked.DragLock);

			ExternalConnection spring = (ExternalConnection)Describe(new ExternalConnection(Constraint.Spring, Side.Right, 0, 2)).Invoke();
			Assert.Equal(Side.Right, spring.Side);
			Assert.Equal(2, spring.Flexibility);
			// The spring with flexibility 2 is described by four constructor arguments.
			Assert.Equal(4, Describe(new ExternalConnection(Constraint.Spring, Side.Right, 0, 2)).Arguments.Count);

			InternalConnection width = (InternalConnection)Describe(new InternalConnection(Constraint.FixedLength, 13)).Invoke();
			Assert.Equal(Constraint.FixedLength, width.Constraint);
			Assert.Equal(13, width.Length);
			// A spring width needs only its constraint, so its descriptor has one argument.
			Assert.Single(Describe(new InternalConnection(Constraint.Spring)).Arguments);

			// connections, guides and aligners are rebuilt empty, then get their properties written
			Assert.False(Describe(new Connections()).IsComplete);
			Assert.False(Describe(new HorizontalGuide()).IsComplete);
			Assert.False(Describe(new HorizontalAligner(HorizontalAlignment.Justify)).IsComplete);
			Assert.False(Describe(new VerticalAligner()).IsComplete);
			Assert.False(Describe(new AlignerControl()).IsComplete);
		}

		[Fact]
		public void BehaviorFollowsTheControlType()
		{
			Assert.Equal(Constraint.FixedLength, ControlBehavior.GetBehavior(new TextBox()).GetDefaultWidthConstraint(new TextBox()));
			Assert.IsType<NoPreferredBehavior>(ControlBehavior.GetBehavior(new TreeView()));
			ControlBehavior echo = ControlBehavior.GetBehavior(new EchoControl());
			Assert.IsType<NoPreferredBehavior>(echo);
			// An echo control still gets a fixed-length default height.
			Assert.Equal(Constraint.FixedLength, echo.GetDefaultHeightConstraint(new EchoControl()));
			Assert.Same(OwnBehaviorControl.Behavior, ControlBehavior.GetBehavior(new OwnBehaviorControl()));
			Box sized = new Box();
			sized.AutoSize = true;
			// Setting AutoSize on a Box turns its default width constraint into PreferredLength.
			Assert.Equal(Constraint.PreferredLength, ControlBehavior.GetBehavior(sized).GetDefaultWidthConstraint(sized));

			GroupBox group = new GroupBox();
			group.Text = "A long group box caption";
			// Measures the caption in the group box's own font; the preferred width must leave at
			// least 20 pixels beyond it.
			int caption = (int)group.CreateGraphics().MeasureString(group.Text, group.Font).Width;
			Assert.True(ControlBehavior.GetBehavior(group).GetPreferredSize(group).Width >= caption + 20);
		}
	}
}
