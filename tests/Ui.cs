using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1SplitContainer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Puts a split container on a shown form and drives it with the mouse, as a user would.
	/// </summary>
	static class Ui
	{
		public static Form Show(C1SplitContainer split, int width = 400, int height = 300)
		{
			Form form = new Form();
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(0, 0);
			form.ClientSize = new Size(width, height);
			split.Dock = DockStyle.Fill;
			form.Controls.Add(split);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static C1SplitterPanel Panel(string text, PanelDockStyle dock, int size)
		{
			C1SplitterPanel panel = new C1SplitterPanel();
			panel.Text = text;
			panel.Dock = dock;
			panel.Height = size;
			panel.Width = size;
			return panel;
		}

		static void Send(Control c, string method, MouseButtons button, Point p, int clicks)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(c, new object[] { new MouseEventArgs(button, clicks, p.X, p.Y, 0) });
		}

		public static void Move(Control c, Point p, MouseButtons button = MouseButtons.None)
		{
			Send(c, "OnMouseMove", button, p, 0);
		}

		/// <summary>
		/// A click at p, with the pointer itself moved there first.
		/// </summary>
		public static void Click(Control c, Point p, int clicks = 1)
		{
			Cursor.Position = c.PointToScreen(p);
			Move(c, p);
			Send(c, "OnMouseDown", MouseButtons.Left, p, clicks);
			Send(c, "OnMouseUp", MouseButtons.Left, p, clicks);
		}

		public static void DoubleClick(Control c, Point p)
		{
			Click(c, p);
			Click(c, p, 2);
		}

		/// <summary>
		/// Presses at from, moves to to with the left button down, and releases there; between
		/// the move and the release the given action runs.
		/// </summary>
		public static void Drag(Control c, Point from, Point to, Action whileDragging = null)
		{
			Move(c, from);
			Send(c, "OnMouseDown", MouseButtons.Left, from, 1);
			Move(c, to, MouseButtons.Left);
			if (whileDragging != null)
				whileDragging();
			Send(c, "OnMouseUp", MouseButtons.Left, to, 1);
		}

		/// <summary>
		/// The drag feedback window on screen, if any.
		/// </summary>
		public static Form OpenPaneSplitter()
		{
			foreach (Form f in Application.OpenForms)
				if (f.GetType().Name == "PaneSplitter" && f.Visible)
					return f;
			return null;
		}

		public static Bitmap Draw(Control c)
		{
			Bitmap bmp = new Bitmap(c.Width, c.Height);
			c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
			return bmp;
		}

		public static Color Pixel(Control c, Point p)
		{
			using (Bitmap bmp = Draw(c))
				return bmp.GetPixel(p.X, p.Y);
		}
	}
}
