/*
 * Builds a form holding one split container with three panels (docked left, docked top, and
 * filling the rest) and runs it as the application's main window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1SplitContainer;

namespace Example
{
	/// <summary>
	/// Shows a split container with panels docked left and top and one filling the rest.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Form form = new Form();
			form.Text = "C1SplitContainer example";
			form.ClientSize = new Size(640, 420);

			C1SplitContainer split = new C1SplitContainer();
			split.Dock = DockStyle.Fill;
			split.VisualStyle = VisualStyle.Office2010Blue;

			C1SplitterPanel left = new C1SplitterPanel();
			left.Text = "Left";
			left.Dock = PanelDockStyle.Left;
			// Width is only used for panels docked left or right, so it applies here.
			left.Width = 180;
			left.Collapsible = true;
			left.ShowCollapsingPane = true;
			left.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = "Left panel" });

			C1SplitterPanel top = new C1SplitterPanel();
			top.Text = "Top";
			top.Dock = PanelDockStyle.Top;
			top.Height = 150;
			top.Collapsible = true;
			top.ShowCollapsingPane = true;
			top.ResizeWhileDragging = true;
			top.ShowCloseButton = true;
			top.Controls.Add(new ListBox { Dock = DockStyle.Fill, Items = { "One", "Two", "Three" } });

			C1SplitterPanel fill = new C1SplitterPanel();
			fill.Text = "Fill";
			// Fill keeps the default Top dock, but as the last visible panel it is given all
			// remaining room, so its Height is never used.
			fill.Controls.Add(new Label { Text = "The last panel fills the rest.", AutoSize = true, Location = new Point(8, 8) });

			// Panels are laid out in the order they are added: left takes 180 pixels first, then
			// top takes 150 pixels of what is left.
			split.Panels.Add(left);
			split.Panels.Add(top);
			split.Panels.Add(fill);
			form.Controls.Add(split);
			Application.Run(form);
		}
	}
}
