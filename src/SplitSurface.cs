namespace C1.Win.C1SplitContainer
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using C1.Framework;

	/// <summary>
	/// The container's root element. For each panel in order it docks the panel's host at the
	/// panel's side with the panel's size, then a splitter (Resizable) or a fixed line; the last
	/// visible panel fills what is left. The container's border frames it all.
	/// </summary>
	internal class SplitSurface : DockPanel
	{
		private C1SplitContainer _owner;

		internal SplitSurface(C1SplitContainer owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Rebuilds the element tree with the current styles, lays it out and places the panel
		/// controls.
		/// </summary>
		public override void Layout(Graphics g)
		{
			Build();
			base.Layout(g);
			PlacePanels();
		}

		/// <summary>
		/// Re-applies the styles and places everything again at the current size.
		/// </summary>
		internal void Arrange()
		{
			Layout(null);
		}

		private void Build()
		{
			C1SplitContainer owner = _owner;
			DefaultColors theme = DefaultColors.Instance;
			Children.Clear();

			Style style = theme.GetStyle(ScStyles.ViewPanel).Clone();
			style.Border = new Thickness(owner.BorderWidth);
			style.BorderColor = owner.BorderColor.IsEmpty ? owner.FixedLineColor : owner.BorderColor;
			Style = style;

			PanelCollection panels = owner.Panels;
			int lastVisibleIndex = panels.Count - 1;
			while (lastVisibleIndex >= 0 && !panels[lastVisibleIndex].Visible)
			{
				lastVisibleIndex--;
			}

			Rectangle room = style.Border.Deflate(new Rectangle(0, 0, Width, Height));
			int width = room.Width, height = room.Height;
			for (int i = 0; i < panels.Count; i++)
			{
				C1SplitterPanel panel = panels[i];
				// A hidden panel that cannot collapse takes no room.
				if (!panel.Visible && !panel.Collapsible)
				{
					continue;
				}

				bool leftRight = panel.LeftRightDocked;
				PanelHostPanel host = panel.PanelHost;
				host.ApplyStyle(theme);
				panel.LastFullSize = leftRight ? width : height;
				if (i == lastVisibleIndex)
				{
					AddChild(host, DockStyle.Fill);
					continue;
				}

				// A collapsed panel keeps only its collapsing area.
				int size;
				if (!panel.Visible)
					size = owner.CollapsingAreaWidth;
				else if (leftRight)
					size = Math.Max(panel.WidthInt, panel.MinWidth);
				else
					size = Math.Max(panel.HeightInt, panel.MinHeight);
				size = Math.Min(size, panel.LastFullSize);

				DockStyle dock = GetDock(panel);
				host.SetSize(leftRight ? size : -1, leftRight ? -1 : size);
				AddChild(host, dock);

				Element bar;
				if (panel.Visible && panel.Resizable)
				{
					SplitterElementBase splitter = panel.SplitterElement;
					if (splitter == null || (splitter is VerticalSplitterBar) != leftRight)
					{
						splitter = leftRight ? (SplitterElementBase)new VerticalSplitterBar(panel) : new SplitterBar(panel);
						panel.SplitterElement = splitter;
					}
					splitter.ApplyStyle(theme);
					bar = splitter;
				}
				else
				{
					FixedLinePanel line = new FixedLinePanel(panel, leftRight);
					line.ApplyStyle(theme);
					bar = line;
				}
				AddChild(bar, dock);

				if (leftRight)
					width = Math.Max(0, width - size - bar.Width);
				else
					height = Math.Max(0, height - size - bar.Height);
			}
		}

		/// <summary>
		/// Right to left layout mirrors Left and Right.
		/// </summary>
		private DockStyle GetDock(C1SplitterPanel panel)
		{
			switch (panel.Dock)
			{
				case PanelDockStyle.Left:
					return _owner.Rtl ? DockStyle.Right : DockStyle.Left;
				case PanelDockStyle.Right:
					return _owner.Rtl ? DockStyle.Left : DockStyle.Right;
				case PanelDockStyle.Bottom:
					return DockStyle.Bottom;
				default:
					return DockStyle.Top;
			}
		}

		/// <summary>
		/// Places each expanded panel in the content box of its host and hides the others.
		/// </summary>
		private void PlacePanels()
		{
			foreach (C1SplitterPanel panel in _owner.Panels)
			{
				Control control = panel;
				if (panel.Visible && panel.PanelHost.Parent == this)
				{
					control.Bounds = panel.PanelHost.ContentBounds;
					control.Visible = true;
				}
				else
				{
					control.Visible = false;
				}
			}
		}
	}
}
