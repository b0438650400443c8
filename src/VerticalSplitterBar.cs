namespace C1.Win.C1SplitContainer
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using C1.Framework;

	// Element that encloses a splitter beside a panel docked left or right. Contains logic to resize the panels on dragging.
	internal class VerticalSplitterBar : SplitterElementBase
	{
		private const int WM_SETREDRAW = 11;

		// Variables used during resizing.
		private int _maxWidth;		// Maximum width of the panel.
		private int _startX;		// Position of mouse cursor from screen left when the resizing operation started.
		private int _startWidth;	// Start width of the panel.
		private int[] _widths;		// Widths of the panels that follow this panel when the resizing operation started.
		private int _dx;

		#region Constructor

		internal VerticalSplitterBar(C1SplitterPanel panel) : base(panel)
		{
		}

		#endregion

		#region Internals

		// True when the panel lies on the left, so dragging to the right makes it wider; right to
		// left layout mirrors the sides.
		private bool GrowsRight
		{
			get { return (Splitter.Dock == PanelDockStyle.Left) != SplitContainer.Rtl; }
		}

		// Initializes and draws the splitter itself.
		internal override void ApplyStyle(DefaultColors theme)
		{
			C1SplitContainer container = SplitContainer;
			Style style = theme.GetStyle(ScStyles.Splitter).Clone();
			if (container.UseSizingCursor)
			{
				style.Cursor = Cursors.SizeWE;
			}
			else
			{
				style.Cursor = Cursors.VSplit;
			}
			style.BackColor = container.SplitterColor;

			this.Width = container.SplitterWidth;
			this.Style = style;
		}

		#endregion

		#region Private utility methods

		// Checks if we can move the splitter beyond this panel and calculates the maximum width.

		protected override bool CanStartDrag()
		{
			// Walks the panels after this one to find how far this panel may grow, as SplitterBar
			// does for heights; top and bottom docked panels are the opposite-docked ones here.
			int lastFullSize = Splitter.LastFullSize;
			if (lastFullSize <= 0)
			{
				return false;
			}

			// Get the width of this panel. Splitter width is accounted for here, not when
			// calculating maximum.

			_startWidth = Splitter.PanelHost.Width;

			C1SplitContainer container = SplitContainer;
			int splitterWidth = container.SplitterWidth;
			int lineWidth = container.FixedLineWidth;
			int collapsedWidth = container.CollapsingAreaWidth + lineWidth;
			PanelCollection panels = container.Panels;

			int lastVisibleIndex = panels.Count - 1;
			while (lastVisibleIndex >= 0 && !panels[lastVisibleIndex].Visible)
			{
				lastVisibleIndex--;
			}

			int maxWidth = lastFullSize;
			PanelDockStyle firstDock = this.Splitter.Dock;
			bool foundTopBottom = false;
			int firstIndex = panels.IndexOf(this.Splitter) + 1;
			for (int i = firstIndex; i <= lastVisibleIndex; i++)
			{
				C1SplitterPanel p = panels[i];
				if (!p.Visible)
				{
					if (!p.Collapsible)
					{
						continue;
					}
					if (!p.LeftRightDocked)
					{
						maxWidth = Math.Min(maxWidth, lastFullSize - p.MinWidth);
						foundTopBottom = true;
					}
					else
					{
						lastFullSize -= collapsedWidth;
					}
				}
				else if (i == lastVisibleIndex || !p.LeftRightDocked)
				{
					maxWidth = Math.Min(maxWidth, lastFullSize - p.MinWidth);
					foundTopBottom = true;
				}
				else if (foundTopBottom)
				{
					lastFullSize -= p.MinWidth;
					lastFullSize -= p.Resizable ? splitterWidth : lineWidth;
				}
				else if (p.Dock != firstDock || !p.Resizable)
				{
					lastFullSize -= p.PanelHost.Width;
					lastFullSize -= p.Resizable ? splitterWidth : lineWidth;
				}
				else
				{
					maxWidth = Math.Min(maxWidth, _startWidth + p.PanelHost.Width - p.MinWidth);
					break;
				}
			}

			this._maxWidth = maxWidth;
			if (maxWidth <= Splitter.MinWidth)
			{
				return false;
			}

			if (firstIndex < lastVisibleIndex)
			{
				// There may be more collapsed panels - we should remember all the widths
				this._widths = new int[lastVisibleIndex - firstIndex];
				for (int i = firstIndex; i < lastVisibleIndex; i++)
				{
					this._widths[i - firstIndex] = panels[i].WidthInt;
				}
			}
			return true;
		}

		// Called when we start resizing.
		protected override void BeginDrag(Point point)
		{
			base.BeginDrag(point);
			_startX = SplitContainer.PointToScreen(point).X;
			if (!Splitter.ResizeWhileDragging)
			{
				// _dx turns a panel width into the feedback bar's X. A panel on the left grows to
				// the right and one on the right grows to the left.
				if (GrowsRight)
					_dx = GetBoundsX() - _startWidth;
				else
					_dx = GetBoundsX() + _startWidth;
			}
		}

		// Called while resizing. mouse event is processed.
		protected override void OnDrag(Point point)
		{
			int newWidth = GetNewValue(point);
			if (Splitter.ResizeWhileDragging)
			{
				C1SplitContainer container = SplitContainer;
				// block drawing of container during this operation
				NativeMethods.SendMessage(container.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
				this.ResizePanel(newWidth);
				// we generate WM_SETREDRAW messages to affect only the container, so that if the control is
				// resizing itself due to docked layout, we don't disable drawing for that resize operation.
				NativeMethods.SendMessage(container.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);

				container.Invalidate(true);
				container.Update();
			}
			else
			{
				// move the drag feedback area; the panel is resized when dragging ends.
				if (GrowsRight)
					SetBoundsX(newWidth + _dx);
				else
					SetBoundsX(_dx - newWidth);
			}
		}

		// Called when resizing ends.
		protected override void EndDrag(Point point)
		{
			base.EndDrag(point);
			if (!Splitter.ResizeWhileDragging)
			{
				int newWidth = GetNewValue(point);
				this.ResizePanel(newWidth);
			}
			_widths = null;
		}

		// Calculates the new width of the panel for the specified mouse position.
		private int GetNewValue(Point point)
		{
			point = SplitContainer.PointToScreen(point);
			int newWidth = _startWidth;
			int dx = point.X - _startX;
			if (GrowsRight)
				newWidth += dx;
			else
				newWidth -= dx;
			

			// Make sure that new size is greater that mimimum allowed size of the panel 
			// and smaller that calculated maximum size

			if (newWidth > _maxWidth)
			{
				newWidth = _maxWidth;
			}
			if (newWidth < Splitter.MinWidth)
			{
				newWidth = Splitter.MinWidth;
			}
			return newWidth;
		}

		// Resizes the panel to the specified width. This will update either the width or the size ratio
		// of the dragged panel as well as adjust the size of panels that follow it to keep the total size
		// of the container constant.

		private void ResizePanel(int newWidth)
		{
			C1SplitContainer container = SplitContainer;
			PropertyDescriptor dpRatio = null;
			PropertyDescriptor dpSize = null;
			// At design time values are set through property descriptors so the designer records
			// the change.
			if (container.InDesignMode)
			{
				dpRatio = TypeDescriptor.GetProperties(this.Splitter)["SizeRatio"];
				dpSize = TypeDescriptor.GetProperties(this.Splitter)["Width"];
			}

			if (this.Splitter.KeepRelativeSize)
			{
				// The ratio is a percentage of the full size. Example: 150 of 600 gives 25.
				double ratio = newWidth * 100.0 / this.Splitter.LastFullSize;
				if (dpRatio != null)
				{
					dpRatio.SetValue(this.Splitter, ratio);
				}
				else
				{
					this.Splitter.SizeRatio = ratio;
				}
			}
			else if (dpSize != null)
			{
				dpSize.SetValue(this.Splitter, newWidth);
			}
			else
			{
				this.Splitter.Width = newWidth;
			}

			// Figure the difference between the container and the panel (excluding any fixed panels
			// that follow it) and adjust following panels to get the same overall width.

			int diff = newWidth - _startWidth;
			int total = this.Splitter.LastFullSize - newWidth;

			int splitterWidth = container.SplitterWidth;
			int lineWidth = container.FixedLineWidth;
			int collapsedWidth = container.CollapsingAreaWidth + lineWidth;
			PanelCollection panels = container.Panels;

			int lastVisibleIndex = panels.Count - 1;
			while (lastVisibleIndex >= 0 && !panels[lastVisibleIndex].Visible)
			{
				lastVisibleIndex--;
			}

			PanelDockStyle firstDock = this.Splitter.Dock;
			bool foundTopBottom = false;
			int firstIndex = panels.IndexOf(this.Splitter) + 1;
			for (int i = firstIndex; i < lastVisibleIndex; i++)
			{
				C1SplitterPanel p = panels[i];
				if (!p.Visible)
				{
					if (!p.Collapsible)
					{
						continue;
					}
					if (!p.LeftRightDocked)
					{
						return;
					}
					total -= collapsedWidth;
					continue;
				}
				if (!p.LeftRightDocked)
				{
					return;
				}
				if (foundTopBottom || p.Dock != firstDock || !p.Resizable)
				{
					// adjust panel size
					int w = _widths[i - firstIndex];
					total -= p.Resizable ? splitterWidth : lineWidth;
					if (p.KeepRelativeSize && total > 0)
					{
						double ratio = w * 100.0 / total;
						if (dpRatio != null)
						{
							dpRatio.SetValue(p, ratio);
						}
						else
						{
							p.SizeRatio = ratio;
						}

					}
					total -= w;
				}
				else
				{
					int w = _widths[i - firstIndex] - diff;
					total -= splitterWidth;
					if (p.KeepRelativeSize)
					{
						if (total > 0)
						{
							double ratio = w * 100.0 / total;
							if (dpRatio != null)
							{
								dpRatio.SetValue(p, ratio);
							}
							else
							{
								p.SizeRatio = ratio;
							}

						}
					}
					else if (dpSize != null)
					{
						dpSize.SetValue(p, w);
					}
					else
					{
						p.Width = w;
					}
					total -= w;
					foundTopBottom = true;
				}
			}
		}
		#endregion

	}
}
