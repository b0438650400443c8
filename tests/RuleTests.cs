/*
 * Checks the rules underneath the container's jobs and the ScUtil helpers: splitter drag limits,
 * how resizing shares room with later panels and relative sizes, setter clamping, propagation to
 * nested containers, recognising a visual style from its colours, unique names, nested updates in
 * the panel collection, scaling, bitmap colour replacement and frame extraction, serialization of
 * changed properties, and the designer attribute falling back when its type cannot be resolved.
 * Split builds a container from panels in order without showing it, and most tests then compare
 * numbers derived from the 400 x 300 size.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1SplitContainer;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The rules the jobs rest on. Containers are 400 x 300; panels are at least 20 high.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Adds the panels in the order given, so the first docks first.
		/// </summary>
		static C1SplitContainer Split(params C1SplitterPanel[] panels)
		{
			C1SplitContainer split = new C1SplitContainer();
			foreach (C1SplitterPanel p in panels)
				split.Panels.Add(p);
			return split;
		}

		/// <summary>
		/// How far the top panel's splitter can be dragged down, with a second panel of the given
		/// kind between it and the panel that fills the rest; with no room the drag does not start.
		/// </summary>
		[Theory]
		[InlineData("collapsed", 300 - 8 - 20)]
		[InlineData("opposite", 300 - 50)]
		[InlineData("fixed", 300 - 61 - 20)]
		[InlineData("no room", 80)]
		public void SplitterDragLimits(string between, int maxHeight)
		{
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			C1SplitterPanel middle = Ui.Panel("Middle", PanelDockStyle.Top, 60);
			// Expected limits: a collapsed middle still takes 8 pixels, so 300 - 8 - 20 = 272; a
			// left-docked middle with MinHeight 50 gives 300 - 50 = 250; a fixed middle with its
			// 1-pixel line takes 61, so 300 - 61 - 20 = 219; with both panels at their minimums
			// the height stays 80.
			switch (between)
			{
				case "collapsed":
					middle.Collapsible = true;
					middle.Visible = false;
					break;
				case "opposite":
					middle.Dock = PanelDockStyle.Left;
					middle.MinHeight = 50;
					break;
				case "fixed":
					middle.Resizable = false;
					break;
				case "no room":
					top.MinHeight = 80;
					middle.MinHeight = 60;
					break;
			}
			C1SplitContainer split = Split(top, middle, Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				bool dragging = false;
				// y 82 lies in top's splitter, rows 80 to 83, and y 299 is the container's last
				// row.
				Ui.Drag(split, new Point(350, 82), new Point(350, 299), delegate { dragging = Ui.OpenPaneSplitter() != null; });
				Assert.Equal(maxHeight, top.Height);
				// Every case but "no room" is expected to report that a drag started.
				Assert.Equal(between != "no room", dragging);
			}
		}

		[Fact]
		public void ResizeHandsRoomToFollowingPanels()
		{
			C1SplitterPanel first = Ui.Panel("First", PanelDockStyle.Top, 80);
			C1SplitterPanel second = Ui.Panel("Second", PanelDockStyle.Top, 80);
			C1SplitContainer split = Split(first, second, Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				// A 30-pixel move gives first 80 + 30 = 110 and takes the 30 from second, 80 - 30
				// = 50, leaving fill as it was.
				Ui.Drag(split, new Point(200, 82), new Point(200, 112));
				Assert.Equal(110, first.Height);
				Assert.Equal(50, second.Height);

				// Relative sizes are stored as per cent of the room left at the panel's turn.
				first.KeepRelativeSize = second.KeepRelativeSize = true;
				first.SizeRatio = 30;
				second.SizeRatio = 50;
				// At 30% of 300, first is 90 pixels, so its splitter covers rows 90 to 93. Second
				// is 50% of the 300 - 90 - 4 = 206 left, that is 103. Moving 30 gives first 120,
				// 40%. Second shrinks to 73, stored as 73 of the 300 - 120 - 4 = 176 now left, and
				// its Bounds are 73 - 21 = 52 high.
				Ui.Drag(split, new Point(200, 92), new Point(200, 122));
				Assert.Equal(40, first.SizeRatio, 6);
				Assert.Equal((103 - 30) * 100.0 / (300 - 120 - 4), second.SizeRatio, 6);
				Assert.Equal(73 - 21, second.Bounds.Height);
			}
		}

		[Fact]
		public void SettersClamp()
		{
			C1SplitContainer split = new C1SplitContainer();
			// Expected ranges: BorderWidth 0 to 20, SplitterWidth and FixedLineWidth up to 50,
			// HeaderHeight and HeaderTextOffset up to 100, HeaderLineWidth up to 20, and opacity 0
			// to 1.
			split.BorderWidth = -1;
			Assert.Equal(0, split.BorderWidth);
			split.BorderWidth = 30;
			Assert.Equal(20, split.BorderWidth);
			split.SplitterWidth = 60;
			Assert.Equal(50, split.SplitterWidth);
			split.FixedLineWidth = 60;
			Assert.Equal(50, split.FixedLineWidth);
			split.HeaderHeight = 150;
			Assert.Equal(100, split.HeaderHeight);
			split.HeaderTextOffset = 150;
			Assert.Equal(100, split.HeaderTextOffset);
			split.HeaderLineWidth = 25;
			Assert.Equal(20, split.HeaderLineWidth);
			split.SplitterMovingOpacity = 1.7;
			Assert.Equal(1, split.SplitterMovingOpacity);
			split.SplitterMovingOpacity = -1;
			Assert.Equal(0, split.SplitterMovingOpacity);
			// A partly transparent tooltip back colour is refused, and the default Info colour is
			// kept.
			split.ToolTipBackColor = Color.FromArgb(100, Color.Red);
			Assert.Equal(SystemColors.Info, split.ToolTipBackColor);

			Color fixedLine = split.FixedLineColor, area = split.CollapsingAreaColor, splitter = split.SplitterColor;
			split.FixedLineColor = split.CollapsingAreaColor = split.SplitterColor = split.SplitterMovingColor = Color.Red;
			// Setting Color.Empty brings each colour back to its default; for SplitterMovingColor
			// that default is opaque black.
			split.FixedLineColor = split.CollapsingAreaColor = split.SplitterColor = split.SplitterMovingColor = Color.Empty;
			Assert.Equal(fixedLine, split.FixedLineColor);
			Assert.Equal(area, split.CollapsingAreaColor);
			Assert.Equal(splitter, split.SplitterColor);
			Assert.Equal(Color.FromArgb(0xff, 0, 0, 0), split.SplitterMovingColor);

			C1SplitterPanel panel = new C1SplitterPanel();
			// SizeRatio is a percentage, capped at 100.
			panel.SizeRatio = 150;
			Assert.Equal(100, panel.SizeRatio);
		}

		[Fact]
		public void NestedContainersFollowStyleChanges()
		{
			C1SplitterPanel panel = Ui.Panel("Outer", PanelDockStyle.Top, 50);
			C1SplitContainer split = Split(panel);
			split.HeaderHeight = 30;
			C1SplitContainer nested = new C1SplitContainer();
			// A container added to a panel takes the outer container's HeaderHeight at once, and
			// later colour changes follow it down.
			panel.Controls.Add(nested);
			Assert.Equal(30, nested.HeaderHeight);
			split.SplitterColor = Color.Red;
			Assert.Equal(Color.Red, nested.SplitterColor);

			// VisualStyle only reaches a nested container that follows its parent's style.
			split.VisualStyle = VisualStyle.Windows7;
			Assert.Equal(VisualStyle.Custom, nested.VisualStyle);

			// With propagation off, later changes stay on the outer container, and a newly added
			// nested container keeps the default 21.
			split.UpdateNestedContainers = false;
			split.SplitterColor = Color.Blue;
			Assert.Equal(Color.Red, nested.SplitterColor);
			C1SplitContainer later = new C1SplitContainer();
			panel.Controls.Add(later);
			Assert.Equal(21, later.HeaderHeight);
		}

		[Theory]
		[InlineData(VisualStyle.System)]
		[InlineData(VisualStyle.Office2007Black)]
		[InlineData(VisualStyle.Office2007Blue)]
		[InlineData(VisualStyle.Office2007Silver)]
		[InlineData(VisualStyle.Office2010Black)]
		[InlineData(VisualStyle.Office2010Blue)]
		[InlineData(VisualStyle.Office2010Silver)]
		[InlineData(VisualStyle.Windows7)]
		public void VisualStyleFoundBackFromColors(VisualStyle style)
		{
			C1SplitContainer split = new C1SplitContainer();
			// A new container reports Custom, and naming a style is read back from its colours.
			Assert.Equal(VisualStyle.Custom, split.VisualStyle);
			split.VisualStyle = style;
			Assert.Equal(style, split.VisualStyle);
			// BorderColor is not one of the colours used to recognise a style, so the style stays;
			// HeaderForeColor is, so changing it gives Custom.
			split.BorderColor = Color.Red;
			Assert.Equal(style, split.VisualStyle);
			split.HeaderForeColor = Color.FromArgb(1, 2, 3);
			Assert.Equal(VisualStyle.Custom, split.VisualStyle);
		}

		[Theory]
		[InlineData("panel", "panel1")]
		[InlineData("  my panel", "mypanel")]
		[InlineData("_a-b", "_a")]
		[InlineData("1abc", null)]
		[InlineData("", null)]
		public void UniqueNames(string proposed, string expected)
		{
			Container components = new Container();
			// The container already holds "Panel". Expected results: "panel" clashes with it
			// regardless of case and becomes "panel1", spaces are removed, the name is cut at "-",
			// and a leading digit or an empty name gives null.
			components.Add(new Component(), "Panel");
			Assert.Equal(expected, ScUtil.CreateUniqueName(components, proposed));
		}

		[Fact]
		public void PanelCollectionCountsUpdates()
		{
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			C1SplitContainer split = Split(top, Ui.Panel("Fill", PanelDockStyle.Top, 50));
			using (Ui.Show(split))
			{
				// Updates nest: layout waits for the matching second EndUpdate, so the bounds stay
				// 80 - 21 = 59 until it, then become 120 - 21 = 99.
				split.Panels.BeginUpdate();
				split.Panels.BeginUpdate();
				top.Height = 120;
				split.Panels.EndUpdate();
				Assert.Equal(59, top.Bounds.Height);
				split.Panels.EndUpdate();
				Assert.Equal(99, top.Bounds.Height);

				// An EndUpdate too many does not let the next update through.
				split.Panels.EndUpdate();
				split.Panels.BeginUpdate();
				top.Height = 80;
				Assert.Equal(99, top.Bounds.Height);
				split.Panels.EndUpdate();
				Assert.Equal(59, top.Bounds.Height);

				Assert.Throws<ArgumentNullException>(() => split.Panels.Add(null));
				Assert.Throws<ArgumentNullException>(() => split.Panels[0] = null);

				C1SplitterPanel other = Ui.Panel("Other", PanelDockStyle.Top, 40);
				// Assigning through the indexer removes the old panel from the container and lays
				// out the new one: 40 - 21 = 19.
				split.Panels[0] = other;
				Assert.Null(top.Parent);
				Assert.Same(split, other.Parent);
				Assert.Equal(19, other.Bounds.Height);

				// Clear with true also disposes the removed panels.
				split.Panels.Clear(true);
				Assert.True(other.IsDisposed);
			}
		}

		[Theory]
		[InlineData(true, 0, 31)]
		[InlineData(true, 3, 30)]
		[InlineData(false, 0, 31)]
		public void ScalingKeepsHeaderLineUnscaled(bool lineBelowHeader, int lineWidth, int headerHeight)
		{
			C1SplitterPanel top = Ui.Panel("Top", PanelDockStyle.Top, 80);
			top.MinHeight = 30;
			C1SplitContainer split = Split(top);
			split.LineBelowHeader = lineBelowHeader;
			split.HeaderLineWidth = lineWidth;
			split.SplitterWidth = 5;
			split.Scale(new SizeF(1.5f, 1.5f));
			// Only the part of the header above its line is scaled: with a 3-pixel line, (21 - 3)
			// × 1.5 + 3 = 30; without one, 21 × 1.5 = 31.5 is expected as 31. SplitterWidth 5 ×
			// 1.5 = 7.5 is expected as 7, and Height 80 and MinHeight 30 become 120 and 45.
			Assert.Equal(headerHeight, split.HeaderHeight);
			Assert.Equal(7, split.SplitterWidth);
			Assert.Equal(120, top.Height);
			Assert.Equal(45, top.MinHeight);

			// A factor this close to 1 leaves the header height unchanged.
			split.Scale(new SizeF(1.00005f, 1.00005f));
			Assert.Equal(headerHeight, split.HeaderHeight);
		}

		[Fact]
		public void ReplaceTwoColors()
		{
			Bitmap source = new Bitmap(4, 1, PixelFormat.Format32bppArgb);
			source.SetPixel(0, 0, Color.FromArgb(255, 255, 0, 0));
			source.SetPixel(1, 0, Color.FromArgb(255, 0, 0, 255));
			source.SetPixel(2, 0, Color.FromArgb(128, 255, 0, 0));
			source.SetPixel(3, 0, Color.FromArgb(255, 0, 255, 0));
			// Expected: opaque red becomes the first colour and opaque blue the second, while
			// half-transparent red and green are left alone. The result is a new bitmap, so the
			// source keeps its pixels.
			Bitmap result = (Bitmap)ScUtil.Replace2Colors(source, Color.Silver, Color.Navy);
			Assert.Equal(Color.Silver.ToArgb(), result.GetPixel(0, 0).ToArgb());
			Assert.Equal(Color.Navy.ToArgb(), result.GetPixel(1, 0).ToArgb());
			Assert.Equal(Color.FromArgb(128, 255, 0, 0).ToArgb(), result.GetPixel(2, 0).ToArgb());
			Assert.Equal(Color.FromArgb(255, 0, 255, 0).ToArgb(), result.GetPixel(3, 0).ToArgb());
			Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), source.GetPixel(0, 0).ToArgb());
		}

		[Fact]
		public void ImageStripFrames()
		{
			Color[] frames = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };
			Bitmap wide = new Bitmap(8, 3);
			Bitmap tall = new Bitmap(3, 8);
			for (int i = 0; i < 8; i++)
				for (int j = 0; j < 3; j++)
				{
					// Each frame is 2 pixels along the strip, so i / 2 picks its colour: frames 0
					// to 3 are red, lime, blue and yellow.
					wide.SetPixel(i, j, frames[i / 2]);
					tall.SetPixel(j, i, frames[i / 2]);
				}
			// Frame 2 of 4 from the 8-wide strip is 2 x 3 and blue; frame 3 of 4 from the 8-high
			// strip is 3 x 2 and yellow. An index of 4 or a null image gives null.
			Bitmap h = (Bitmap)ScUtil.ExtractImageH(wide, 2, 4);
			Bitmap v = (Bitmap)ScUtil.ExtractImageV(tall, 3, 4);
			Assert.Equal(new Size(2, 3), h.Size);
			Assert.Equal(new Size(3, 2), v.Size);
			Assert.Equal(Color.Blue.ToArgb(), h.GetPixel(0, 0).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), h.GetPixel(1, 2).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), v.GetPixel(2, 1).ToArgb());
			Assert.Null(ScUtil.ExtractImageH(wide, 4, 4));
			Assert.Null(ScUtil.ExtractImageV(null, 0, 4));

			// The collapsing handles are frames of the strips for the screen's DPI mode.
			C1SplitContainer split = new C1SplitContainer();
			// The collapsing handle images are expected to be 7 x 35 for the side handles and 35 x
			// 7 for the top and bottom handles.
			Assert.Equal(new Size(7, 35), split.LeftCollapsed.Size);
			Assert.Equal(new Size(35, 7), split.BottomExpanded.Size);
		}

		[Theory]
		[InlineData("SplitterColor", "Olive")]
		[InlineData("FixedLineColor", "Olive")]
		[InlineData("CollapsingAreaColor", "Olive")]
		[InlineData("SplitterMovingColor", "Olive")]
		[InlineData("BorderColor", "Olive")]
		[InlineData("HeaderBackColor", "Olive")]
		[InlineData("CollapsingCueColor", "Olive")]
		[InlineData("CloseButtonToolTip", "Other")]
		[InlineData("CollapsedToolTip", "Other")]
		[InlineData("CollapsingToolTip", "Other")]
		public void SerializedOnlyWhenChanged(string name, string value)
		{
			C1SplitContainer split = new C1SplitContainer();
			PropertyDescriptor pd = TypeDescriptor.GetProperties(split)[name];
			object initial = pd.GetValue(split);
			Assert.False(pd.ShouldSerializeValue(split));
			// The value is converted from its invariant text by the property's converter. A fresh
			// container serializes nothing, a changed value is serialized, and Reset brings back
			// the first value so that nothing is serialized again.
			pd.SetValue(split, pd.Converter.ConvertFromInvariantString(value));
			Assert.True(pd.ShouldSerializeValue(split));
			pd.ResetValue(split);
			Assert.Equal(initial, pd.GetValue(split));
			Assert.False(pd.ShouldSerializeValue(split));
		}

		/// <summary>
		/// A site outside design mode that offers itself as the type resolution service only when
		/// HasService is set, and resolves every name to object only when Resolves is set.
		/// </summary>
		class Site : ISite, ITypeResolutionService
		{
			public bool Resolves;
			public bool HasService;
			public IComponent Component { get; set; }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return false; } }
			public string Name { get; set; }
			public object GetService(Type t) { return HasService && t == typeof(ITypeResolutionService) ? this : null; }
			public Type GetType(string name) { return Resolves ? typeof(object) : null; }
			public Type GetType(string name, bool throwOnError) { return GetType(name); }
			public Type GetType(string name, bool throwOnError, bool ignoreCase) { return GetType(name); }
			public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name) { return null; }
			public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name, bool throwOnError) { return null; }
			public string GetPathOfAssembly(System.Reflection.AssemblyName name) { return null; }
			public void ReferenceAssembly(System.Reflection.AssemblyName name) { }
		}

		[Theory]
		[InlineData(false, false, "C1.Win.C1SplitContainer.Design.SplitContainerDesigner")]
		[InlineData(true, true, "C1.Win.C1SplitContainer.Design.SplitContainerDesigner")]
		[InlineData(true, false, "System.Windows.Forms.Design.ControlDesigner")]
		public void DesignerAttributeFallsBackWhenUnresolved(bool hasService, bool resolves, string designer)
		{
			C1SplitContainer split = new C1SplitContainer();
			split.Site = new Site { Component = split, HasService = hasService, Resolves = resolves };
			DesignerAttribute found = null;
			// Only attributes whose designer base type is IDesigner are kept, so another kind of
			// DesignerAttribute cannot match.
			foreach (Attribute a in TypeDescriptor.GetAttributes(split))
			{
				DesignerAttribute da = a as DesignerAttribute;
				if (da != null && da.DesignerBaseTypeName.StartsWith("System.ComponentModel.Design.IDesigner"))
					found = da;
			}
			// Expected: without the service, or when the type resolves, the container's own
			// designer is named; when the service cannot resolve it, ControlDesigner is used.
			Assert.StartsWith(designer, found.DesignerTypeName);
		}
	}
}
