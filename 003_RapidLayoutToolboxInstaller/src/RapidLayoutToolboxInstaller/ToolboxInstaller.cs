/*
 * Registers the RapidLayoutPanel control's assembly under a "Rapid Layout .NET 2005" toolbox tab
 * in Visual Studio 2005, then shows a small window reporting whether that worked. Registration
 * runs in the form's constructor before the controls are built, and the outcome only changes the
 * label text. Clicking OK ends the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RapidLayoutToolboxInstaller
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ToolboxInstaller());

		}
	}

	public class ToolboxInstaller : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Drasalix.RapidLayout.RapidLayoutPanel RapidLayoutPanel1;
		private System.Windows.Forms.Label toolboxMessage;
		private Drasalix.RapidLayout.HorizontalGuide HorizontalGuide1;
		private System.Windows.Forms.Button button1;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			Drasalix.RapidLayout.Connections connections1 = new Drasalix.RapidLayout.Connections();
			Drasalix.RapidLayout.Connections connections2 = new Drasalix.RapidLayout.Connections();
			this.HorizontalGuide1 = new Drasalix.RapidLayout.HorizontalGuide();
			this.RapidLayoutPanel1 = new Drasalix.RapidLayout.RapidLayoutPanel();
			this.toolboxMessage = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.RapidLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// HorizontalGuide1
			// 
			this.HorizontalGuide1.Bottom = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.PreferredLength, Drasalix.RapidLayout.Side.Bottom);
			this.HorizontalGuide1.Top = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.SpringAndPreferredLength, Drasalix.RapidLayout.Side.Top);
			// 
			// RapidLayoutPanel1
			// 
			this.RapidLayoutPanel1.Controls.Add(this.toolboxMessage);
			this.RapidLayoutPanel1.Controls.Add(this.button1);
			this.RapidLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RapidLayoutPanel1.HorizontalGuides.Add(this.HorizontalGuide1);
			this.RapidLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.RapidLayoutPanel1.Name = "RapidLayoutPanel1";
			this.RapidLayoutPanel1.SerialNumber = "0JA-00001-12";
			this.RapidLayoutPanel1.Size = new System.Drawing.Size(299, 102);
			this.RapidLayoutPanel1.TabIndex = 0;
			// 
			// toolboxMessage
			// 
			this.toolboxMessage.AutoSize = true;
			connections1.Bottom = new Drasalix.RapidLayout.ExternalConnection(this.HorizontalGuide1, Drasalix.RapidLayout.Constraint.Spring, Drasalix.RapidLayout.Side.Top);
			connections1.Height = new Drasalix.RapidLayout.InternalConnection(Drasalix.RapidLayout.Constraint.FixedLength, 13);
			connections1.Left = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.Spring, Drasalix.RapidLayout.Side.Left);
			connections1.Right = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.Spring, Drasalix.RapidLayout.Side.Right);
			connections1.Top = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.Spring, Drasalix.RapidLayout.Side.Top);
			connections1.Width = new Drasalix.RapidLayout.InternalConnection(Drasalix.RapidLayout.Constraint.PreferredLength);
			this.RapidLayoutPanel1.SetConnections(this.toolboxMessage, connections1);
			this.toolboxMessage.Location = new System.Drawing.Point(66, 30);
			this.toolboxMessage.Name = "toolboxMessage";
			this.toolboxMessage.Size = new System.Drawing.Size(167, 13);
			this.toolboxMessage.TabIndex = 1;
			this.toolboxMessage.Text = "Rapid Layout Toolbox tab installer";
			// 
			// button1
			// 
			this.button1.AutoSize = true;
			this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			connections2.Bottom = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.PreferredLength, Drasalix.RapidLayout.Side.Bottom);
			connections2.Height = new Drasalix.RapidLayout.InternalConnection(Drasalix.RapidLayout.Constraint.PreferredLength);
			connections2.Left = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.SpringAndPreferredLength, Drasalix.RapidLayout.Side.Left);
			connections2.Right = new Drasalix.RapidLayout.ExternalConnection(Drasalix.RapidLayout.Constraint.SpringAndPreferredLength, Drasalix.RapidLayout.Side.Right);
			connections2.Top = new Drasalix.RapidLayout.ExternalConnection(this.HorizontalGuide1, Drasalix.RapidLayout.Constraint.PreferredLength, Drasalix.RapidLayout.Side.Bottom);
			connections2.Width = new Drasalix.RapidLayout.InternalConnection(Drasalix.RapidLayout.Constraint.PreferredLength);
			this.RapidLayoutPanel1.SetConnections(this.button1, connections2);
			this.button1.Location = new System.Drawing.Point(134, 74);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(32, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ToolboxInstaller
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(299, 102);
			this.Controls.Add(this.RapidLayoutPanel1);
			this.Name = "ToolboxInstaller";
			this.Text = "Rapid Layout.NET toolbox installer";
			this.RapidLayoutPanel1.ResumeLayout(false);
			this.RapidLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		

		public ToolboxInstaller()
		{
			
			jallaTia.Developer.VSControl toolboxTab = new jallaTia.Developer.VSControl("Rapid Layout .NET 2005");
			jallaTia.Developer.VSControl control = new jallaTia.Developer.VSControl(typeof(Drasalix.RapidLayout.RapidLayoutPanel), "Rapid Layout .NET 2005");
			// The tab entry is passed before the control, so the tab exists by the time the item
			// is added to it.
			bool result = jallaTia.Developer.DevEnvironment.RegisterControls(jallaTia.Developer.DTEVersion.VS2005, toolboxTab, control);
			// This must run before the label is assigned text, because it creates the label.
			InitializeComponent();
			if (result)
			{
				toolboxMessage.Text = "Rapid Layout.NET toolbox item installed OK";
			}
			else
			{
				toolboxMessage.Text = "Rapid Layout.NET toolbox item installation failed. Please ensure Visual Studio 2005 is running and try again";
			}
			RapidLayoutPanel1.Pack();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

	}
}
