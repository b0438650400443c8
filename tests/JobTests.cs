/*
 * Exercises the split container on a shown form, one test per job: panel layout, splitter
 * dragging, collapsing, maximizing and closing panels, visual styles, appearance properties,
 * tooltips, themes, owner drawing, designer naming and selection, batched initialization, scaling
 * with right-to-left and disabled drawing, the licence check and disposal. Each test builds its
 * own container, adds panels in order and checks bounds, property values or drawn pixels against
 * numbers worked out from the sizes. A panel's Height or Width includes its 21-pixel header, so
 * its Bounds start 21 pixels lower and are 21 shorter. No state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1SplitContainer;
using Xunit;

namespace Tests
{
	/// <summary>
	/// One test for each job of the library, as a program on a form uses it. The container is
	/// 400 x 300 at the form's client origin; headers are 21 pixels high, splitters 4 wide.
	/// </summary>
	public class JobTests
	{
		[Fact]
		public void PanelsLaidOut()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel left = Ui.Panel("Left", PanelDockStyle.Left, 100);
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			C1SplitterPanel fill = Ui.Panel("Fill", PanelDockStyle.Top, 50);
			top.Resizable = false;
			split.Panels.Add(left);
			split.Panels.Add(fill);
			// Inserting at index 1 puts top between left and fill, so the layout order is left,
			// top, fill.
			split.Panels.Insert(1, top);
			// Fill's header starts after top's 80 pixels and the 1-pixel fixed line, at y 81, so
			// its Bounds start at 81 + 21 = 102 and are 300 - 102 = 198 high.
			using (Ui.Show(split))
			{
				// The left panel spans the full 300-pixel height; its header takes the first 21
				// rows, leaving 300 - 21 = 279.
				Assert.Equal(new Rectangle(0, 21, 100, 279), left.Bounds);
				// Top starts right of the 100-wide left panel and its 4-pixel splitter, at x 104,
				// and is 400 - 104 = 296 wide; its 80 pixels less the header give 59.
				Assert.Equal(new Rectangle(104, 21, 296, 59), top.Bounds);
				// A fixed line of one pixel, not a splitter, follows the panel that is not Resizable.
				Assert.Equal(new Rectangle(104, 102, 296, 198), fill.Bounds);

				// With top removed, fill takes the whole column right of the left panel: y 21 and
				// 279 high.
				split.Panels.Remove(top);
				Assert.Equal(new Rectangle(104, 21, 296, 279), fill.Bounds);
			}
		}

		[Fact]
		public void ResizeByDraggingSplitter()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel left = Ui.Panel("Left", PanelDockStyle.Left, 100);
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			// Only the left panel resizes while dragging; top does not, which the second gesture
			// relies on.
			left.ResizeWhileDragging = true;
			split.Panels.Add(left);
			split.Panels.Add(top);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				// x 102 lies in the splitter occupying columns 100 to 103; moving 50 pixels right
				// gives a width of 150.
				Ui.Drag(split, new Point(102, 150), new Point(152, 150));
				Assert.Equal(150, left.Width);
				Assert.Equal(150, left.Bounds.Width);

				bool feedbackShown = false;
				// Top's splitter lies in rows 80 to 83. Because top does not resize while
				// dragging, its Height is still 80 inside the callback and only becomes 120, the
				// 40-pixel move, after the call.
				Ui.Drag(split, new Point(250, 82), new Point(250, 122), delegate
				{
					feedbackShown = Ui.OpenPaneSplitter() != null;
					Assert.Equal(80, top.Height);
				});
				Assert.True(feedbackShown);
				Assert.Null(Ui.OpenPaneSplitter());
				Assert.Equal(120, top.Height);

				// The panel that fills the rest keeps its MinHeight.
				Ui.Drag(split, new Point(250, 122), new Point(250, 400));
				// The expected height is the container's 300 less the fill panel's minimum of 20,
				// however far past the bottom the pointer goes.
				Assert.Equal(300 - 20, top.Height);
			}
		}

		[Fact]
		public void CollapseAndExpand()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			top.Collapsible = true;
			top.ShowCollapsingPane = true;
			C1SplitterPanel fill = Ui.Panel("Fill", PanelDockStyle.Top, 50);
			split.Panels.Add(top);
			split.Panels.Add(fill);
			// Top's Bounds height is 80 less the 21-pixel header and the 7-pixel collapsing area:
			// 80 - 21 - 7 = 52.
			using (Ui.Show(split))
			{
				// The collapsing area is the host's bottom 7 pixels; the panel sits above it.
				Assert.Equal(new Rectangle(0, 21, 400, 52), top.Bounds);
				// y 10 lies in top's header, and a click there collapses the Collapsible panel.
				Ui.Click(split, new Point(200, 10));
				Assert.False(top.Visible);
				Assert.False(((Control)top).Visible);
				// Collapsed, only the collapsing area and a fixed line are left.
				Assert.Equal(new Rectangle(0, 29, 400, 271), fill.Bounds);

				// Fill's y of 29 is the 7-pixel collapsing area, the 1-pixel line and fill's
				// 21-pixel header: 7 + 1 + 21 = 29, leaving 300 - 29 = 271. The point (5, 3) lies
				// in that area, and clicking it restores top's earlier bounds.
				Ui.Click(split, new Point(5, 3));
				Assert.True(top.Visible);
				Assert.Equal(new Rectangle(0, 21, 400, 52), top.Bounds);
			}
		}

		[Fact]
		public void MaximizeByHeaderDoubleClick()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel first = Ui.Panel("First", PanelDockStyle.Top, 80);
			C1SplitterPanel second = Ui.Panel("Second", PanelDockStyle.Top, 80);
			first.Collapsible = second.Collapsible = true;
			split.Panels.Add(first);
			split.Panels.Add(second);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				// First takes rows 0 to 79 and its splitter rows 80 to 83, so y 94 falls in
				// second's header, rows 84 to 104; a double click there leaves second visible and
				// hides first.
				Ui.DoubleClick(split, new Point(200, 94));
				Assert.True(second.Visible);
				Assert.False(first.Visible);
			}
		}

		[Fact]
		public void CloseByCloseButton()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			top.ShowCloseButton = true;
			C1SplitterPanel fill = Ui.Panel("Fill", PanelDockStyle.Top, 50);
			split.Panels.Add(top);
			split.Panels.Add(fill);
			using (Ui.Show(split))
			{
				// (390, 9) is at the right end of top's header, where the close button is
				// expected. Closing removes the panel from Panels and from the container, and fill
				// then takes the full height below its header.
				Ui.Click(split, new Point(390, 9));
				Assert.Equal(new[] { fill }, split.Panels);
				Assert.Null(top.Parent);
				Assert.Equal(new Rectangle(0, 21, 400, 279), fill.Bounds);
			}
		}

		[Fact]
		public void VisualStyles()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel outerPanel = Ui.Panel("Outer", PanelDockStyle.Top, 50);
			split.Panels.Add(outerPanel);
			C1SplitContainer nested = new C1SplitContainer();
			// The nested container lives inside a panel of the outer one, so style changes on the
			// outer container can reach it.
			outerPanel.Controls.Add(nested);
			using (Ui.Show(split))
			{
				split.VisualStyle = VisualStyle.Office2010Blue;
				Assert.Equal(Color.FromArgb(0xcf, 0xdd, 0xee), split.BackColor);
				Assert.Equal(Color.FromArgb(0x91, 0xa6, 0xc2), split.SplitterColor);
				Assert.Equal(VisualStyle.Office2010Blue, split.VisualStyle);

				// After ResetVisualStyle the nested container takes its parent's style now and
				// follows later changes, here to Windows7.
				nested.ResetVisualStyle();
				Assert.Equal(VisualStyle.Office2010Blue, nested.VisualStyle);
				split.VisualStyle = VisualStyle.Windows7;
				Assert.Equal(VisualStyle.Windows7, nested.VisualStyle);

				// Changing one colour of the style makes the container report Custom.
				split.SplitterColor = Color.Red;
				Assert.Equal(VisualStyle.Custom, split.VisualStyle);
			}
		}

		[Fact]
		public void AppearanceProperties()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			split.Panels.Add(top);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				// Values above 50 are clamped to 50.
				split.SplitterWidth = 99;
				Assert.Equal(50, split.SplitterWidth);
				split.BorderWidth = 3;
				split.HeaderHeight = 31;
				split.SplitterColor = Color.Red;
				// The 3-pixel border moves the panel to x 3 and leaves 400 - 6 = 394 wide; the
				// 31-pixel header puts Bounds at y 3 + 31 = 34, and 80 - 31 = 49 remain.
				Assert.Equal(new Rectangle(3, 34, 394, 49), top.Bounds);
				// Top ends at y 83 and the 50-pixel splitter takes rows 83 to 132, so row 100
				// shows the red splitter.
				Assert.Equal(Color.Red.ToArgb(), Ui.Pixel(split, new Point(200, 100)).ToArgb());
			}
		}

		[Fact]
		public void Tooltips()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			top.Collapsible = top.ShowCollapsingPane = top.ShowCloseButton = true;
			C1SplitterPanel narrow = Ui.Panel("A header text too long for its panel", PanelDockStyle.Left, 60);
			split.Panels.Add(top);
			split.Panels.Add(narrow);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				// The collapsing area is top's bottom 7 rows, 73 to 79, so y 76 is inside it; the
				// default text names the panel.
				Ui.Move(split, new Point(5, 76));
				Assert.Equal("Collapse Top", split.InnerTooltip.GetToolTip(split));
				Ui.Move(split, new Point(390, 9));
				Assert.Equal("Close", split.InnerTooltip.GetToolTip(split));

				// {0} in the tooltip text is replaced by the panel's text.
				top.CollapsingToolTip = "Hide {0} now";
				Ui.Move(split, new Point(5, 77));
				Assert.Equal("Hide Top now", split.InnerTooltip.GetToolTip(split));

				split.Refresh();
				// Narrow's header takes rows 84 to 104 and columns 0 to 59; its text does not fit,
				// so the tooltip shows the full text.
				Ui.Move(split, new Point(30, 94));
				Assert.Equal(narrow.Text, split.InnerTooltip.GetToolTip(split));
			}
		}

		[Fact]
		public void Themes()
		{
			C1SplitContainer split = new C1SplitContainer();
			Dictionary<string, object> theme = new Dictionary<string, object>();
			// Keys are backslash-separated paths. The gradient is given as the name "Silver" and
			// read as a BackgroundGradient, ignoring case.
			theme["C1SplitContainer\\Splitter\\SplitterWidth"] = 9;
			theme["C1SplitContainer\\Splitter\\SplitterColor"] = Color.Green;
			theme["C1SplitContainer\\PanelHeader\\BoldHeaderFont"] = false;
			theme["C1SplitContainer\\Tooltip\\Gradient"] = "Silver";
			split.ThemeChanged(theme);
			Assert.Equal(9, split.SplitterWidth);
			Assert.Equal(Color.Green, split.SplitterColor);
			Assert.False(split.BoldHeaderFont);
			Assert.Equal(C1.Win.C1SuperTooltip.BackgroundGradient.Silver, split.ToolTipGradient);

			// A theme holding only a visual style sets SplitterWidth back to 4 rather than keeping
			// the 9 from the last theme.
			theme.Clear();
			theme["C1SplitContainer\\VisualStyle"] = VisualStyle.Office2007Black;
			split.ThemeChanged(theme);
			Assert.Equal(VisualStyle.Office2007Black, split.VisualStyle);
			Assert.Equal(4, split.SplitterWidth);

			// A null theme removes the theme, bringing back Office2010Blue and a bold header font.
			split.ThemeChanged(null);
			Assert.Equal(VisualStyle.Office2010Blue, split.VisualStyle);
			Assert.True(split.BoldHeaderFont);
		}

		[Fact]
		public void OwnerDrawing()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			split.Panels.Add(top);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			Rectangle header = Rectangle.Empty, splitter = Rectangle.Empty;
			// The handler records the header bounds, paints them blue and sets Finished so that no
			// header text is drawn over the blue.
			top.DrawHeader += delegate(object sender, DrawHeaderEventArgs e)
			{
				header = e.Bounds;
				e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
				e.Finished = true;
			};
			// A Top panel's splitter runs across the container, so the event reports it as not
			// Vertical.
			top.DrawSplitter += delegate(object sender, DrawSplitterEventArgs e)
			{
				splitter = e.Bounds;
				Assert.False(e.Vertical);
			};
			using (Ui.Show(split))
			using (Bitmap bmp = Ui.Draw(split))
			{
				// The header is reported as 20 rows high, and the splitter as 4 rows starting
				// right after top's 80 pixels.
				Assert.Equal(new Rectangle(0, 0, 400, 20), header);
				Assert.Equal(new Rectangle(0, 80, 400, 4), splitter);
				// With Finished set the header text is not drawn over the handler's blue.
				for (int x = 0; x < 100; x++)
					for (int y = 0; y < 20; y++)
						Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(x, y).ToArgb());
			}
		}

		/// <summary>
		/// A site in design mode that serves itself as the selection service; the two-argument
		/// SetSelectedComponents keeps the last component passed in Selected, and the other members
		/// return fixed values.
		/// </summary>
		class DesignSite : ISite, ISelectionService
		{
			public object Selected;
			public IComponent Component { get; set; }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			public object GetService(Type serviceType) { return serviceType == typeof(ISelectionService) ? this : null; }
			public void SetSelectedComponents(System.Collections.ICollection components, SelectionTypes selectionType)
			{
				foreach (object o in components)
					Selected = o;
			}
			public bool GetComponentSelected(object component) { return component == Selected; }
			public System.Collections.ICollection GetSelectedComponents() { return new[] { Selected }; }
			public void SetSelectedComponents(System.Collections.ICollection components) { }
			public object PrimarySelection { get { return Selected; } }
			public int SelectionCount { get { return 1; } }
			public event EventHandler SelectionChanged { add { } remove { } }
			public event EventHandler SelectionChanging { add { } remove { } }
		}

		[Fact]
		public void DesignerSupport()
		{
			Container components = new Container();
			C1SplitContainer split = new C1SplitContainer();
			// Adding the container to a Container gives it a site, so the panels added afterwards
			// get names unique within that container: the second "panel" becomes "panel1".
			components.Add(split, "split");
			C1SplitterPanel first = Ui.Panel("First", PanelDockStyle.Top, 80);
			C1SplitterPanel second = Ui.Panel("Second", PanelDockStyle.Top, 80);
			first.Name = second.Name = "panel";
			split.Panels.Add(first);
			split.Panels.Add(second);
			Assert.Equal("panel", first.Site.Name);
			Assert.Equal("panel1", second.Site.Name);

			C1SplitContainer designed = new C1SplitContainer();
			C1SplitterPanel panel = Ui.Panel("Panel", PanelDockStyle.Top, 80);
			panel.Collapsible = true;
			DesignSite site = new DesignSite { Component = panel };
			panel.Site = site;
			designed.Panels.Add(panel);
			designed.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(designed))
			{
				// In design mode a click on the header of a Collapsible panel selects the panel
				// instead of collapsing it.
				Ui.Click(designed, new Point(200, 10));
				Assert.Same(panel, site.Selected);
				Assert.True(panel.Visible);
			}
		}

		[Fact]
		public void SupportInitializeBatchesLayout()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			using (Form form = Ui.Show(split))
			{
				((ISupportInitialize)split).BeginInit();
				split.Panels.Add(top);
				split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
				split.HeaderHeight = 31;
				split.SplitterWidth = 10;
				Rectangle before = top.Bounds;
				split.Refresh();
				Assert.Equal(before, top.Bounds);

				((ISupportInitialize)split).EndInit();
				split.Refresh();
				// After EndInit the 31-pixel header applies: top's 80 pixels less 31 gives 49.
				Assert.Equal(new Rectangle(0, 31, 400, 49), top.Bounds);
			}
		}

		[Fact]
		public void ScalingRightToLeftAndDisabled()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel left = Ui.Panel("Left", PanelDockStyle.Left, 100);
			split.Panels.Add(left);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Form form = Ui.Show(split))
			{
				// Scaling by 1.5 turns the 100-pixel width into 150, and the 21-pixel header,
				// 31.5, is expected as 31.
				split.Scale(new SizeF(1.5f, 1.5f));
				Assert.Equal(150, left.Width);
				Assert.Equal(31, split.HeaderHeight);

				split.RightToLeft = RightToLeft.Yes;
				// Right-to-left mirrors the layout, so the 150-wide left panel ends at the right
				// edge.
				Assert.Equal(split.Width - 150, left.Bounds.X);

				split.Enabled = false;
				// The mirrored splitter occupies columns width - 154 to width - 151; disabled, it
				// is drawn grey.
				Color splitter = Ui.Pixel(split, new Point(split.Width - 152, 100));
				Assert.Equal(Color.FromArgb(193, 193, 193).ToArgb(), splitter.ToArgb());
			}
		}

		[Fact]
		public void LicenceAlwaysRefused()
		{
			TextWriter error = Console.Error;
			StringWriter captured = new StringWriter();
			// Standard error is redirected only around the constructor and restored in finally, so
			// output from the rest of the run is not captured.
			Console.SetError(captured);
			C1SplitContainer split;
			try
			{
				split = new C1SplitContainer();
			}
			finally
			{
				Console.SetError(error);
			}
			// The licence check writes a message naming the type's full name.
			Assert.Contains("No runtime license was found for C1.Win.C1SplitContainer.C1SplitContainer", captured.ToString());

			string shown = null;
			// ShowAboutBox shows a modal dialog and does not return until it is closed. The
			// Windows Forms timer ticks on the message loop that dialog runs, collects the text of
			// every control on the other open form and closes it. Appending to the null shown
			// string works because string concatenation treats null as empty.
			using (Form form = Ui.Show(split))
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
						if (f != form)
						{
							foreach (Control c in f.Controls)
								shown += c.Text + "\n";
							timer.Stop();
							f.Close();
							return;
						}
				};
				timer.Start();
				split.ShowAboutBox();
			}
			Assert.Contains("C1SplitContainer; it is not licensed", shown);
		}

		[Fact]
		public void DisposeReleasesPanelsAndImages()
		{
			C1SplitContainer split = new C1SplitContainer();
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			top.ShowCollapsingPane = top.Collapsible = true;
			split.Panels.Add(top);
			split.Panels.Add(Ui.Panel("Fill", PanelDockStyle.Top, 50));
			Image close, handle;
			// Ending the using block disposes the container along with its panels and images.
			using (Ui.Show(split))
			{
				close = split.CloseButtonNormal;
				handle = split.TopExpanded;
			}
			Assert.True(top.IsDisposed);
			Assert.Empty(split.Panels);
			// Reading Width from a disposed Image throws ArgumentException, which shows that the
			// images were released.
			Assert.Throws<ArgumentException>(() => close.Width);
			Assert.Throws<ArgumentException>(() => handle.Width);
		}
	}
}
