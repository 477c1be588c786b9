/*
 * Ties a check box to a two-tag property editor. Checking the box sets the editor's text to
 * tags[0] and clearing it sets tags[1]. Property change events from the editor set the box back to
 * match.
 */
using System;
using com.ms.lang;

namespace drasalix.felix
{
	public class PropertyCheckBox : javax.swing.JCheckBox, java.awt.@event.ItemListener, java.beans.PropertyChangeListener
	{
		public PropertyCheckBox(java.beans.PropertyEditor pe)
		{
			editor = pe;
			// getTags must return at least two entries, or the listeners fail when they index
			// tags[1].
			tags = editor.getTags();
			this.setSelected(false);
			this.addItemListener(this);
			pe.addPropertyChangeListener(this);
		}

		public virtual void  itemStateChanged(java.awt.@event.ItemEvent evt)
		{
			editor.setAsText(!this.isSelected() ? tags[1] : tags[0]);
		}
		
		public virtual void  propertyChange(java.beans.PropertyChangeEvent @event)
		{
			if (editor == null)
				return ;
			// dont consume our own events.
			String newText = !this.isSelected() ? tags[1] : tags[0];
			// If the editor's text already matches what this box's state would produce, the change
			// needs no update, so the box is not set again.
			if (newText.Equals(editor.getAsText()))
				return ;
			this.setSelected(editor.getAsText().Equals(tags[0]));
		}
		
		public override void  repaint()
		{
			base.repaint();
		}
		
		public java.beans.PropertyEditor editor;
		public System.String[] tags;
	}
}
