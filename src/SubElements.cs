using System;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Framework;

namespace C1.Win.C1SplitContainer
{
	// Element for the area that holds the collapsing handle of the panel.
	internal class CollapsingAreaPanel : RowPanel
	{
		private C1SplitterPanel _panel;
		private CollapsingHandlePanel _handle;

		internal CollapsingAreaPanel(C1SplitterPanel panel)
		{
			this._panel = panel;
			this._handle = new CollapsingHandlePanel(panel);
			this.Children.Add(this._handle);
		}

		/// <summary>
		/// CollapsingAreaWidth is the thickness across the docking edge. It sets the width for
		/// left/right docked panels and the height for top/bottom ones.
		/// </summary>
		internal void ApplyStyle(DefaultColors theme)
		{
			Style style = theme.GetStyle(ScStyles.CollapsingArea).Clone();
			C1SplitContainer container = this._panel.SplitContainer;
			style.BackColor = container.CollapsingAreaColor;
			if (this._panel.LeftRightDocked)
			{
				this.Width = container.CollapsingAreaWidth;
			}
			else
			{
				this.Height = container.CollapsingAreaWidth;
			}
			this.Style = style;
			this._handle.ApplyStyle(theme);
		}
	}

	// Element for the handle that collapses or expands the panel when clicked.
	internal class CollapsingHandlePanel : RowPanel, IToolTipElement
	{
		private C1SplitterPanel _panel;

		internal CollapsingHandlePanel(C1SplitterPanel panel)
		{
			this._panel = panel;
			base.HitTestable = true;
		}

		/// <summary>
		/// The panel's own tooltip takes precedence over the container default, and a hidden panel
		/// uses the collapsed text. Every "{0}" is replaced with the panel Text and the result is
		/// trimmed.
		/// </summary>
		string IToolTipElement.ToolTipText
		{
			get
			{
				string toolTip = string.Empty;
				C1SplitContainer container = this._panel.SplitContainer;
				if (container != null)
				{
					if (this._panel.Visible)
					{
						toolTip = this._panel.CollapsingToolTip;
						if (toolTip.Length == 0)
						{
							toolTip = container.CollapsingToolTip;
						}
					}
					else
					{
						toolTip = this._panel.CollapsedToolTip;
						if (toolTip.Length == 0)
						{
							toolTip = container.CollapsedToolTip;
						}
					}
					if (toolTip.Contains("{0}"))
					{
						toolTip = toolTip.Replace("{0}", this._panel.Text).Trim();
					}
				}
				return toolTip;
			}
		}

		internal void ApplyStyle(DefaultColors theme)
		{
			Style style = theme.GetStyle(ScStyles.CollapsingHandle).Clone();
			Image image = null;
			C1SplitterPanel panel = this._panel;
			C1SplitContainer container = panel.SplitContainer;
			bool collapsed = !panel.Visible;
			// The handle image follows the dock side and the collapsed state. The element is sized
			// to the image, so the switch must assign an image for every dock value.
			switch (panel.Dock)
			{
				case PanelDockStyle.Left:
					image = collapsed ? container.LeftCollapsed : container.LeftExpanded;
					break;
				case PanelDockStyle.Right:
					image = collapsed ? container.RightCollapsed : container.RightExpanded;
					break;
				case PanelDockStyle.Top:
					image = collapsed ? container.TopCollapsed : container.TopExpanded;
					break;
				case PanelDockStyle.Bottom:
					image = collapsed ? container.BottomCollapsed : container.BottomExpanded;
					break;
			}
			style.BackImage = image;
			this.Width = image.Width;
			this.Height = image.Height;
			this.Style = style;
		}

		/// <summary>
		/// Clicking flips Visible, which is the collapsed state used throughout.
		/// </summary>
		public override void OnClick(EventArgs e)
		{
			this._panel.Visible = !this._panel.Visible;
		}
	}

	// Element for a fixed line, horizontal or vertical.
	internal class FixedLinePanel : RowPanel
	{
		private C1SplitterPanel _panel;
		private bool _vertical;

		internal FixedLinePanel(C1SplitterPanel panel, bool vertical) : base((Style)null)
		{
			this._panel = panel;
			this._vertical = vertical;
		}

		internal C1SplitterPanel Splitter
		{
			get { return this._panel; }
		}

		internal void ApplyStyle(DefaultColors theme)
		{
			C1SplitContainer container = this._panel.SplitContainer;
			Style style = theme.GetStyle(ScStyles.FixedLine).Clone();
			style.BackColor = container.FixedLineColor;
			if (this._vertical)
			{
				this.Width = container.FixedLineWidth;
			}
			else
			{
				this.Height = container.FixedLineWidth;
			}
			this.Style = style;
		}
	}

	// Element for rendering the panel titlebar.
	internal class PanelHeaderPanel : DockPanel
	{
		private C1SplitterPanel _panel;
		private PanelHeaderTextElement _text;
		private PanelHeaderContentPanel _header;
		private CloseButtonElement _btClose;
		private RowPanel _btPanel;

		private FixedLinePanel _line;

		internal PanelHeaderPanel(C1SplitterPanel panel)
		{
			this._panel = panel;
			this._btPanel = new RowPanel();
			this._btClose = new CloseButtonElement(panel);
			this._header = new PanelHeaderContentPanel(panel);
			this._text = new PanelHeaderTextElement(this._header);
			this._line = new FixedLinePanel(panel, false);
			this._header.Children.Add(this._text);
			this._btPanel.Children.Add(this._btClose);
			base.AddChild(_line, DockStyle.Bottom);
			base.AddChild(this._btPanel, DockStyle.Right);
			base.AddChild(this._header, DockStyle.Fill);
		}

		#region Properties

		public C1SplitterPanel Splitter
		{
			get { return this._panel; }
		}

		#endregion

		#region Internals

		internal void ApplyStyle(DefaultColors theme)
		{
			this._text.Text = this._panel.Text;
			this.Style = theme.GetStyle(ScStyles.PanelHeader);

			// Any bold font created by a previous call is disposed here before a new style
			// replaces it, so fonts don't pile up.
			Style s = this._text.Style;
			if (s != null && s.Font != null)
			{
				s.Font.Dispose();
				s.Font = null;
				if (s.Disabled != null)
				{
					s.Disabled.Font = null;
				}
			}

			PanelTextAlign align = this._panel.HeaderTextAlign;

			s = theme.GetStyle(ScStyles.PanelHeaderText).Clone();
			switch (align)
			{
				case PanelTextAlign.Left:
					s.HorizontalAlignment = Alignment.Near;
					break;
				case PanelTextAlign.Right:
					s.HorizontalAlignment = Alignment.Far;
					break;
				case PanelTextAlign.Center:
					s.HorizontalAlignment = Alignment.Center;
					break;
			}
			C1SplitContainer splitContainer = this._panel.SplitContainer;
			Color color = this._panel.HeaderForeColor;
			if (color.IsEmpty)
			{
				color = splitContainer.ForeColor;
			}
			s.ForeColor = color;

			if (splitContainer.BoldHeaderFont)
			{
				s.Font = new Font(splitContainer.Font, splitContainer.Font.Style | FontStyle.Bold);
				s.Disabled.Font = s.Font;
			}
			
			this._text.Style = s;

			s = theme.GetStyle(ScStyles.PanelTextCell).Clone();
			switch (align)
			{
				case PanelTextAlign.Left:
					s.Padding = new Thickness(ScUtil.Scale(splitContainer.HeaderTextOffset), 0, ScUtil.Scale(3), 0);
					break;
				case PanelTextAlign.Right:
					s.Padding = new Thickness(ScUtil.Scale(3), 0, ScUtil.Scale(splitContainer.HeaderTextOffset), 0);
					break;
				case PanelTextAlign.Center:
					s.Padding = new Thickness(ScUtil.Scale(3), 0, ScUtil.Scale(3), 0);
					break;
			}

			color = this._panel.Color;
			if (color.IsEmpty)
			{
				color = Color.Transparent;
			}
			s.BackColor = color;
			this._header.Style = s;

			// initialize close button
			Size buttonSize = splitContainer.CloseButtonNormal.Size;
			// Half the space left over after the button in the header height; the right padding
			// gets half of that again. Example: header 24, button 16 gives 4, so the button
			// becomes 20 and the padding 2.
			int buttonPadding = (splitContainer.HeaderHeight - buttonSize.Width) >> 1;
			buttonSize.Width += buttonPadding;
			buttonSize.Height += buttonPadding;

			this._btPanel.Visible = this._panel.ShowCloseButton;
				
			s = theme.GetStyle(ScStyles.CloseButtonCell).Clone();
			s.Padding = new Thickness(ScUtil.Scale(2), 0, buttonPadding / 2, 0);
			this._btPanel.Style = s;

			// Initialize button icons
			s = theme.GetStyle(ScStyles.CloseButton).Clone();
			s.BackImage = splitContainer.CloseButtonNormal;
			s.Hot.BackImage = splitContainer.CloseButtonHot;
			s.Hot.BackBrush = Brushes.White;
			s.Hot.Border = new Thickness(1);
			s.Hot.BorderBrush = Brushes.Pink;
			s.Pressed.BackImage = splitContainer.CloseButtonPressed;
			s.Pressed.BackBrush = Brushes.Maroon;
			this._btClose.Style = s;
			this._btClose.Size = buttonSize;

			// Initialize header
			if (splitContainer.LineBelowHeader)
			{
				int lineWidth = splitContainer.HeaderLineWidth;
				if (lineWidth == 0) lineWidth = splitContainer.FixedLineWidth;
				this._header.Height = Math.Max(0, splitContainer.HeaderHeight - lineWidth);

				s = theme.GetStyle(ScStyles.FixedLine).Clone();
				color = this._panel.LineBelowColor;
				s.BackColor = color;
				this._line.Height = lineWidth;
				this._line.Style = s;

				if (this._line.Parent == null)
				{
					// Back in front of the close button and the header, where the constructor docks it
					this.Children.Insert(0, this._line);
				}
			}
			else
			{
				this._header.Height = splitContainer.HeaderHeight;
				if (this._line.Parent != null)
				{
					this.Children.Remove(this._line);
				}
			}
		}

		#endregion
		#region Overrides

		/// <summary>
		/// At run time a click toggles collapse when the panel is enabled. At design time it
		/// selects the panel in the designer instead.
		/// </summary>
		public override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (!_panel.InDesignMode)
			{
				if (_panel.Enabled)
				{
					_panel.ToggleCollapsed();
				}
			}
			else if (_panel.Site != null)
			{
				ISelectionService ss = (ISelectionService)_panel.Site.GetService(typeof(ISelectionService));
				if (ss != null)
					ss.SetSelectedComponents(new IComponent[] { this._panel }, SelectionTypes.Auto);
			}
		}

		public override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if ((!_panel.InDesignMode) && this._panel.Enabled)
			{
				_panel.Maximize();
			}
		}

		#endregion
	}

	// Element that holds the title text of the panel and lets the panel draw the header.
	internal class PanelHeaderContentPanel : RowPanel, ThemeReader, IToolTipElement
	{
		private C1SplitterPanel _panel;
		private bool _skipBackground;
		private string _toolTip = string.Empty;

		internal PanelHeaderContentPanel(C1SplitterPanel panel)
		{
			base.HitTestable = true;
			this._panel = panel;
		}

		bool ThemeReader.UseHeaderTooltip
		{
			get { return true; }
		}
		void ThemeReader.SetToolTipText(string text)
		{
			this._toolTip = text;
		}
		string IToolTipElement.ToolTipText
		{
			get { return this._toolTip; }
		}

		/// <summary>
		/// The clip is narrowed to the header while OnDrawHeader runs and then restored. If the
		/// handler sets Finished, the child text is not drawn.
		/// </summary>
		public override void RenderContent(Graphics g, Rectangle r)
		{
			base.RenderContent(g, r);

			Region clip = g.Clip;
			g.IntersectClip(r);

			DrawHeaderEventArgs args = new DrawHeaderEventArgs(g, r);
			_panel.OnDrawHeader(args);
			this._skipBackground = args.Finished;

			g.Clip = clip;
			clip.Dispose();
		}

		public override void RenderChildren(Graphics g, Rectangle r)
		{
			if (!this._skipBackground)
			{
				base.RenderChildren(g, r);
			}
		}
	}

	// Element for the close button in the panel title.
	internal class CloseButtonElement : ButtonElement, IToolTipElement
	{
		private C1SplitterPanel _panel;
		private bool _pressed;
		internal CloseButtonElement(C1SplitterPanel panel)
		{
			this._panel = panel;
		}

		string IToolTipElement.ToolTipText
		{
			get
			{
				string toolTip = _panel.CloseButtonToolTip;
				if (toolTip.Length == 0)
				{
					toolTip = _panel.SplitContainer.CloseButtonToolTip;
				}
				return toolTip;
			}
		}

		protected override void OnClick()
		{
			if (_panel.Enabled)
			{
				_panel.Close();
			}
		}

		/// <summary>
		/// _pressed records a left press that began over the button, so a release counts as a click
		/// only if it is over the button again.
		/// </summary>
		public override void OnMouseDown(MouseEventArgs e)
		{
			if (IsEnabled && IsHot)
			{
				if (e.Button == MouseButtons.Left)
				{
					_pressed = true;
				}
				base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// While pressed, hot and pressed follow whether the pointer is still over the button.
		/// </summary>
		public override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_pressed)
			{
				IsHot = IsPressed = ScUtil.IsElementHot(this);
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			if (IsPressed && e.Button == MouseButtons.Left)
			{
				if (_pressed && ScUtil.IsElementHot(this))
				{
					OnClick();
				}
				IsPressed = false;
			}
			if (e.Button == MouseButtons.Left)
			{
				_pressed = false;
			}
		}
	}

	// Element that hosts the panel: the optional collapsing area, the bordered content and the header.
	internal class PanelHostPanel : DockPanel
	{
		private C1SplitterPanel _panel;
		private DockPanel _content;
		private CollapsingAreaPanel _pane;
		private PanelHeaderPanel _header;

		internal PanelHostPanel(C1SplitterPanel panel)
		{
			this._panel = panel;
			this._content = new DockPanel();
			this._pane = new CollapsingAreaPanel(panel);
			this._header = new PanelHeaderPanel(panel);
		}

		#region Properties

		internal C1SplitterPanel Splitter
		{
			get { return this._panel; }
		}

		// The box the panel control is placed in: inside the border and below the header.
		internal Rectangle ContentBounds
		{
			get { return this._content.FillBounds; }
		}

		#endregion

		#region Internals

		// Set up the element style based on the docking position of the panel and theme settings.

		internal void ApplyStyle(DefaultColors theme)
		{
			// Children are rebuilt on every call because the dock side and the visibility may have
			// changed.
			Children.Clear();
			this._content.Children.Clear();

			this.Style = theme.GetStyle(ScStyles.PanelHost);

			if (this._panel.ShowCollapsingPane)
			{
				this._pane.ApplyStyle(theme);
				// The collapsing area sits on the side facing the panel's neighbour, which is
				// opposite the dock side.
				switch (this._panel.Dock)
				{
					case PanelDockStyle.Left:
						base.AddChild(this._pane, DockStyle.Right);
						break;
					case PanelDockStyle.Right:
						base.AddChild(this._pane, DockStyle.Left);
						break;
					case PanelDockStyle.Top:
						base.AddChild(this._pane, DockStyle.Bottom);
						break;
					case PanelDockStyle.Bottom:
						base.AddChild(this._pane, DockStyle.Top);
						break;
				}
			}

			// A collapsed (hidden) panel shows only the collapsing area, not its content or
			// header.
			if (this._panel.Visible)
			{
				Style border = theme.GetStyle(ScStyles.OuterPanel);
				if (this._panel.BorderWidth > 0)
				{
					border = border.Clone();
					border.Border = new Thickness(this._panel.BorderWidth);
					border.BorderColor = this._panel.BorderColor;
				}
				this._content.Style = border;

				base.AddChild(this._content, DockStyle.Fill);

				if (this._panel.HasCaption)
				{
					this._header.ApplyStyle(theme);
					this._content.AddChild(this._header, DockStyle.Top);
				}
			}
		}

		#endregion
	}

	// Base class for splitter elements that resize a panel by dragging.
	// Derived must implement ApplyStyle, CanStartDrag and OnDrag.
	internal abstract class SplitterElementBase : RowPanel
	{
		// Bounds in screen coordinates of the drag feedback area.
		private Rectangle _dragBounds;			
		private C1SplitterPanel _panel;
		private PaneSplitter _dragArea;
		private bool _dragging;

		internal abstract void ApplyStyle(DefaultColors theme);

		#region Constructor

		internal SplitterElementBase(C1SplitterPanel panel)
		{
			this._panel = panel;
			this.HitTestable = true;
		}

		#endregion

		#region Properties

		internal C1SplitterPanel Splitter
		{
			get { return this._panel; }
		}

		protected C1SplitContainer SplitContainer
		{
			get { return this._panel.SplitContainer; }
		}

		internal bool IsDragging
		{
			get { return this._dragging; }
		}

		// Calls to SetBoundsX and SetBoundsY are forwarded to the drag feedback area. They do nothing if no feedback area is shown.
		internal int GetBoundsX()
		{
			return this._dragBounds.X;
		}

		/// <summary>
		/// Moves the feedback rectangle, but only when one exists and the value changed.
		/// </summary>
		internal void SetBoundsX(int value)
		{
			if (this._dragArea != null && this._dragBounds.X != value)
			{
				this._dragBounds.X = value;
				this._dragArea.Bounds = this._dragBounds;
			}
		}

		internal int GetBoundsY()
		{
			return this._dragBounds.Y;
		}

		internal void SetBoundsY(int value)
		{
			if (this._dragArea != null && this._dragBounds.Y != value)
			{
				this._dragBounds.Y = value;
				this._dragArea.Bounds = this._dragBounds;
			}
		}

		#endregion

		#region Overrides

		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && CanStartDrag())
			{
				BeginDrag(e.Location);
			}
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this._dragging)
			{
				// If the button was released outside the element, the drag is ended on the next
				// move.
				if (e.Button != MouseButtons.Left)
				{
					EndDrag(e.Location);
					return;
				}
				else
				{
					OnDrag(e.Location);
				}
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (this._dragging && e.Button == MouseButtons.Left)
			{
				EndDrag(e.Location);
			}
		}

		#endregion

		// Called when a drag operation starts. If ResizeWhileDragging is false, a feedback area
		// is displayed over the element being dragged. EndDrag is called when dragging ends.
		virtual protected void BeginDrag(Point point)
		{
			// When panels are not resized live, a semi-opaque PaneSplitter is placed over the bar
			// in screen coordinates as drag feedback.
			this._dragging = true;
			if (!this._panel.ResizeWhileDragging)
			{
				C1SplitContainer container = this.SplitContainer;
				this._dragBounds = container.GetBounds(this);
				this._dragBounds = container.RectangleToScreen(this._dragBounds);
				this._dragArea = new PaneSplitter(container.SplitterMovingColor, container.SplitterMovingOpacity);
				this._dragArea.Bounds = this._dragBounds;
				this._dragArea.Parent = container;
				this._dragArea.Visible = true;
			}
		}
		virtual protected void EndDrag(Point point)
		{
			if (this._dragArea != null)
			{
				this._dragArea.Dispose();
				this._dragArea = null;
			}
			this._dragging = false;
		}

		// Renders the splitter and lets the panel draw over it.

		public override void RenderContent(Graphics g, Rectangle r)
		{
			base.RenderContent(g, r);

			Region clip = g.Clip;
			g.IntersectClip(r);
			this._panel.OnDrawSplitter(new DrawSplitterEventArgs(g, r, this._panel.LeftRightDocked));
			g.Clip = clip;
			clip.Dispose();
		}

		// Called to check if drag operation should be started.
		abstract protected bool CanStartDrag();

		// Called to drag the splitter to the specified point.
		abstract protected void OnDrag(Point point);
	}

	// Element that encloses a splitter between two docked panels. Contains logic to resize the panels on dragging.
	internal class SplitterBar : SplitterElementBase
	{
		private const int WM_SETREDRAW = 11;

		// Variables used during resizing.
		private int _maxHeight;		// Maximum height of the panel.
		private int _startY;		// Position of mouse cursor from screen top when the resizing operation started.
		private int _startHeight;	// Start height of the panel.
		private int[] _heights;		// Heights of the panels that follow this panel when the resizing operation started.
		private int _dy;

		#region Constructor

		internal SplitterBar(C1SplitterPanel panel) : base(panel)
		{
		}

		#endregion

		#region Internals

		// Initializes and draws the splitter itself.
		internal override void ApplyStyle(DefaultColors theme)
		{
			C1SplitContainer container = SplitContainer;
			Style style = theme.GetStyle(ScStyles.Splitter).Clone();
			if (container.UseSizingCursor)
			{
				style.Cursor = Cursors.SizeNS;
			}
			else
			{
				style.Cursor = Cursors.HSplit;
			}
			style.BackColor = container.SplitterColor;

			this.Height = container.SplitterWidth;
			this.Style = style;
		}

		#endregion

		#region Private utility methods

		// Checks if we can move the splitter above the top of this panel and calculates the maximum height.

		protected override bool CanStartDrag()
		{
			// Walks the panels after this one to find how far this panel may grow. Unresizable,
			// opposite-docked or collapsed panels subtract their size from the space. The first
			// same-docked resizable panel limits the growth to its own MinHeight. Dragging is
			// refused when no room is left above MinHeight.
			int lastFullSize = Splitter.LastFullSize;
			if (lastFullSize <= 0)
			{
				return false;
			}

			// Get the height of this panel. Splitter height is accounted for here, not when
			// calculating maximum.

			_startHeight = Splitter.PanelHost.Height;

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

			int maxHeight = lastFullSize;
			PanelDockStyle firstDock = this.Splitter.Dock;
			bool foundLeftRight = false;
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
					if (p.LeftRightDocked)
					{
						maxHeight = Math.Min(maxHeight, lastFullSize - p.MinHeight);
						foundLeftRight = true;
					}
					else
					{
						lastFullSize -= collapsedWidth;
					}
				}
				else if (i == lastVisibleIndex || p.LeftRightDocked)
				{
					maxHeight = Math.Min(maxHeight, lastFullSize - p.MinHeight);
					foundLeftRight = true;
				}
				else if (foundLeftRight)
				{
					lastFullSize -= p.MinHeight;
					lastFullSize -= p.Resizable ? splitterWidth : lineWidth;
				}
				else if (p.Dock != firstDock || !p.Resizable)
				{
					lastFullSize -= p.PanelHost.Height;
					lastFullSize -= p.Resizable ? splitterWidth : lineWidth;
				}
				else
				{
					maxHeight = Math.Min(maxHeight, _startHeight + p.PanelHost.Height - p.MinHeight);
					break;
				}
			}

			this._maxHeight = maxHeight;
			if (maxHeight <= Splitter.MinHeight)
			{
				return false;
			}

			if (firstIndex < lastVisibleIndex)
			{
				// There may be more collapsed panels - we should remember all the heights
				this._heights = new int[lastVisibleIndex - firstIndex];
				for (int i = firstIndex; i < lastVisibleIndex; i++)
				{
					this._heights[i - firstIndex] = panels[i].HeightInt;
				}
			}
			return true;
		}

		// Called when we start resizing.
		protected override void BeginDrag(Point point)
		{
			base.BeginDrag(point);
			_startY = SplitContainer.PointToScreen(point).Y;
			if (!Splitter.ResizeWhileDragging)
			{
				// _dy turns a panel height into the feedback bar's Y. Top-docked panels grow
				// downward and bottom-docked panels grow upward.
				if (Splitter.Dock == PanelDockStyle.Top)
					_dy = GetBoundsY() - _startHeight;
				else
					_dy = GetBoundsY() + _startHeight;
			}
		}

		// Called while resizing. mouse event is processed.
		protected override void OnDrag(Point point)
		{
			int newHeight = GetNewValue(point);
			if (Splitter.ResizeWhileDragging)
			{
				C1SplitContainer container = SplitContainer;
				// block drawing of container during this operation
				NativeMethods.SendMessage(container.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
				this.ResizePanel(newHeight);
				// we generate WM_SETREDRAW messages to affect only the container, so that if the control is
				// resizing itself due to docked layout, we don't disable drawing for that resize operation.
				NativeMethods.SendMessage(container.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);

				container.Invalidate(true);
				container.Update();
			}
			else
			{
				// move the drag feedback area; the panel is resized when dragging ends.
				if (Splitter.Dock == PanelDockStyle.Top)
					SetBoundsY(newHeight + _dy);
				else
					SetBoundsY(_dy - newHeight);
			}
		}

		// Called when resizing ends.
		protected override void EndDrag(Point point)
		{
			base.EndDrag(point);
			if (!Splitter.ResizeWhileDragging)
			{
				int newHeight = GetNewValue(point);
				this.ResizePanel(newHeight);
			}
			_heights = null;
		}

		// Calculates the new height of the panel for the specified mouse position.
		private int GetNewValue(Point point)
		{
			point = SplitContainer.PointToScreen(point);
			int newHeight = _startHeight;
			int dy = point.Y - _startY;
			if (Splitter.Dock == PanelDockStyle.Top)
				newHeight += dy;
			else
				newHeight -= dy;
			

			// Make sure that new size is greater that mimimum allowed size of the panel 
			// and smaller that calculated maximum size

			if (newHeight > _maxHeight)
			{
				newHeight = _maxHeight;
			}
			if (newHeight < Splitter.MinHeight)
			{
				newHeight = Splitter.MinHeight;
			}
			return newHeight;
		}

		// Resizes the panel to the specified height. This will update either the height or the size ratio
		// of the dragged panel as well as adjust the size of panels that follow it to keep the total size
		// of the container constant.

		private void ResizePanel(int newHeight)
		{
			C1SplitContainer container = SplitContainer;
			PropertyDescriptor dpRatio = null;
			PropertyDescriptor dpSize = null;
			// At design time values are set through property descriptors so the designer records
			// the change.
			if (container.InDesignMode)
			{
				dpRatio = TypeDescriptor.GetProperties(this.Splitter)["SizeRatio"];
				dpSize = TypeDescriptor.GetProperties(this.Splitter)["Height"];
			}

			if (this.Splitter.KeepRelativeSize)
			{
				// The ratio is a percentage of the full size. Example: 150 of 600 gives 25.
				double ratio = newHeight * 100.0 / this.Splitter.LastFullSize;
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
				dpSize.SetValue(this.Splitter, newHeight);
			}
			else
			{
				this.Splitter.Height = newHeight;
			}

			// Figure the difference between the container and the panel (excluding any fixed panels
			// that follow it) and adjust following panels to get the same overall height.

			int diff = newHeight - _startHeight;
			int total = this.Splitter.LastFullSize - newHeight;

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
			bool foundLeftRight = false;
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
					if (p.LeftRightDocked)
					{
						return;
					}
					total -= collapsedWidth;
					continue;
				}
				if (p.LeftRightDocked)
				{
					return;
				}
				if (foundLeftRight || p.Dock != firstDock || !p.Resizable)
				{
					// adjust panel size
					int h = _heights[i - firstIndex];
					total -= p.Resizable ? splitterWidth : lineWidth;
					if (p.KeepRelativeSize && total > 0)
					{
						double ratio = h * 100.0 / total;
						if (dpRatio != null)
						{
							dpRatio.SetValue(p, ratio);
						}
						else
						{
							p.SizeRatio = ratio;
						}

					}
					total -= h;
				}
				else
				{
					int h = _heights[i - firstIndex] - diff;
					total -= splitterWidth;
					if (p.KeepRelativeSize)
					{
						if (total > 0)
						{
							double ratio = h * 100.0 / total;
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
						dpSize.SetValue(p, h);
					}
					else
					{
						p.Height = h;
					}
					total -= h;
					foundLeftRight = true;
				}
			}
		}
		#endregion

	}
}
