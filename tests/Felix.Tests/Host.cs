using System.Drawing;
using System.Windows.Forms;
using drasalix.felix;

// The tests show Windows Forms, which Mono's toolkit and GDI+ do not serve from two threads at
// once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Felix.Tests
{
	/// <summary>An Editor whose paint and mouse input the tests send through its own handlers.</summary>
	internal class TestEditor : Editor
	{
		public TestEditor(FelixController felix) : base(felix) { }

		public void PaintNow()
		{
			using (Bitmap bitmap = new Bitmap(Width, Height))
			using (Graphics graphics = Graphics.FromImage(bitmap))
				OnPaint(new PaintEventArgs(graphics, new Rectangle(0, 0, Width, Height)));
		}

		private static MouseEventArgs At(int x, int y, int clicks = 1) => new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);

		/// <summary>The editor is painted first, as the running program paints it between gestures.</summary>
		public void Click(int x, int y, int clicks = 1)
		{
			PaintNow();
			OnMouseMove(At(x, y));
			OnMouseDown(At(x, y, clicks));
			OnMouseUp(At(x, y, clicks));
		}

		public void Drag(int x1, int y1, int x2, int y2)
		{
			PaintNow();
			OnMouseMove(At(x1, y1));
			OnMouseDown(At(x1, y1));
			OnMouseMove(At((x1 + x2) / 2, (y1 + y2) / 2));
			OnMouseMove(At(x2, y2));
			OnMouseUp(At(x2, y2));
		}
	}

	/// <summary>
	/// The example's wiring: a form holding an Editor and a ConnectionPanel that know each other,
	/// and a FelixController that records the target the editor hands it.
	/// </summary>
	internal class Host : Form, FelixController
	{
		public readonly TestEditor editor;
		public readonly ConnectionPanel panel = new ConnectionPanel();
		public object target;

		public Host()
		{
			ClientSize = new Size(700, 600);
			editor = new TestEditor(this);
			editor.setConnectionPanel(panel);
			panel.setEditor(editor);
			editor.Dock = DockStyle.Fill;
			panel.Dock = DockStyle.Right;
			Controls.Add(editor);
			Controls.Add(panel);
			Show();
			Application.DoEvents();
			editor.PaintNow();
			panel.connectionDisplay.Refresh();
		}

		public void setTarget(object targetObject) { target = targetObject; }

		public Form getParentFrame() { return this; }
	}
}
