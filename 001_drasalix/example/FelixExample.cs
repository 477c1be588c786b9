// The library's example: felix's Editor and ConnectionPanel wired together on one form, with a
// menu for the editor's jobs and a line that shows the control selected in the design area.
using System;
using System.Windows.Forms;
using drasalix.felix;

namespace FelixExample
{
	/// <summary>
	/// ExampleForm is the window and also the FelixController handed to the Editor as `this`, so
	/// the editor can reach the form through getParentFrame and report its selection through
	/// setTarget.
	/// </summary>
	public class ExampleForm : Form, FelixController
	{
		private readonly Editor editor;
		private readonly ConnectionPanel panel = new ConnectionPanel();
		private readonly Label target = new Label();
		/// <summary>
		/// Counts the controls added through Add, so each new control gets a distinct number in its
		/// text.
		/// </summary>
		private int added;

		public ExampleForm()
		{
			Text = "Felix example";
			ClientSize = new System.Drawing.Size(760, 680);
			editor = new Editor(this);
			// The editor and the panel are linked in both directions before either is placed on
			// the form.
			editor.setConnectionPanel(panel);
			panel.setEditor(editor);
			editor.Dock = DockStyle.Fill;
			panel.Dock = DockStyle.Right;
			target.Dock = DockStyle.Bottom;
			// Passing null shows "No control selected" until something is chosen.
			setTarget(null);

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem layout = new ToolStripMenuItem("Layout");
			layout.DropDownItems.Add("Add horizontal bar", null, (s, e) => editor.addHBar());
			layout.DropDownItems.Add("Add vertical bar", null, (s, e) => editor.addVBar());
			layout.DropDownItems.Add("Add button", null, (s, e) => Add(new Button()));
			layout.DropDownItems.Add("Add text box", null, (s, e) => Add(new TextBox()));
			layout.DropDownItems.Add("Add label", null, (s, e) => Add(new Label()));
			layout.DropDownItems.Add("Delete selection", null, (s, e) => editor.deleteSelected());
			layout.DropDownItems.Add("Pack", null, (s, e) => editor.pack());
			layout.DropDownItems.Add("New layout", null, (s, e) => editor.newLayout());
			layout.DropDownItems.Add("Write to file...", null, (s, e) => Write());
			menu.Items.Add(layout);

			// Windows Forms docks controls from the end of the Controls collection backwards, so
			// adding the Fill editor first lets the menu, label and panel take their edges before
			// it fills the rest.
			Controls.Add(editor);
			Controls.Add(panel);
			Controls.Add(target);
			Controls.Add(menu);
			MainMenuStrip = menu;
		}

		private void Add(Control control)
		{
			// The pre-increment starts numbering at 1; a button added as the third control reads
			// "Button 3".
			control.Text = control.GetType().Name + " " + ++added;
			editor.addComponent(new FComponent(control), true);
		}

		private void Write()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.FileName = "layout.helix";
				// A cancelled dialog writes nothing; the chosen path goes to editor.write only on
				// OK.
				if (dialog.ShowDialog(this) == DialogResult.OK)
					editor.write(dialog.FileName);
			}
		}

		public void setTarget(object targetObject)
		{
			// A non-null target is shown through its ToString by the string concatenation.
			target.Text = targetObject == null ? "No control selected" : "Selected: " + targetObject;
		}

		public Form getParentFrame()
		{
			return this;
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for dialogs such as the SaveFileDialog
		/// used in Write.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
