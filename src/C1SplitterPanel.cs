namespace C1.Win.C1SplitContainer
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using C1.Util.Licensing;
	using C1.Win.C1SplitContainer.Localization;

	/// <summary>
	/// A docked, resizable and collapsible panel of a <see cref="C1SplitContainer"/>.
	/// </summary>
	[ToolboxItem(false)]
	[C1Description("C1SplitterPanel", "A docked, resizable and collapsible panel of a C1SplitContainer.")]
	public class C1SplitterPanel : Panel
	{
		private C1SplitContainer _container;
		private PanelHostPanel _host;
		private SplitterElementBase _splitter;
		private PanelDockStyle _dock = PanelDockStyle.Top;
		private PanelTextAlign _headerTextAlign = PanelTextAlign.Left;
		private int _height = 100, _width = 100, _minHeight = 20, _minWidth = 20, _borderWidth, _lastFullSize;
		private double _sizeRatio = DefaultValues.DefaultSplitPercent;
		private bool _visible = true, _keepRelativeSize, _resizable = true, _collapsible, _resizeWhileDragging;
		private bool _hasCaption = true, _showCloseButton, _showCollapsingPane;
		private Color _headerForeColor, _borderColor;
		private string _closeTT = string.Empty, _collapsingTT = string.Empty, _collapsedTT = string.Empty;

		/// <summary>
		/// Occurs when the panel header is drawn; set Finished to keep the header text from being drawn.
		/// </summary>
		public event EventHandler<DrawHeaderEventArgs> DrawHeader;

		/// <summary>
		/// Occurs when the splitter of the panel is drawn.
		/// </summary>
		public event EventHandler<DrawSplitterEventArgs> DrawSplitter;

		/// <summary>
		/// Initializes a new instance of the <see cref="C1SplitterPanel"/> class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public C1SplitterPanel()
		{
			if (!ScUtil.CheckKnownSignatures(Assembly.GetCallingAssembly()))
				RuntimeLicense.ValidateRuntimeLicense(typeof(C1SplitterPanel), this);

			_host = new PanelHostPanel(this);
		}

		#region Layout properties

		/// <summary>
		/// Gets or sets the side of the container the panel is docked to.
		/// </summary>
		[
		C1Description("C1SplitterPanel.Dock", "The side of the container the panel is docked to."),
		C1Category("Layout"),
		DefaultValue(PanelDockStyle.Top),
		]
		public new PanelDockStyle Dock
		{
			get { return _dock; }
			set
			{
				if (_dock != value)
				{
					_dock = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of a panel docked to the top or bottom, header included.
		/// </summary>
		[
		C1Description("C1SplitterPanel.Height", "The height of a panel docked to the top or bottom, header included."),
		C1Category("Layout"),
		DefaultValue(100),
		]
		public new int Height
		{
			get { return _height; }
			set
			{
				if (value < 0)
					value = 0;
				if (_height != value)
				{
					_height = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of a panel docked to the left or right.
		/// </summary>
		[
		C1Description("C1SplitterPanel.Width", "The width of a panel docked to the left or right."),
		C1Category("Layout"),
		DefaultValue(100),
		]
		public new int Width
		{
			get { return _width; }
			set
			{
				if (value < 0)
					value = 0;
				if (_width != value)
				{
					_width = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the smallest height the panel can be resized to.
		/// </summary>
		[
		C1Description("C1SplitterPanel.MinHeight", "The smallest height the panel can be resized to."),
		C1Category("Layout"),
		DefaultValue(20),
		]
		public int MinHeight
		{
			get { return _minHeight; }
			set
			{
				if (value < 0)
					value = 0;
				if (_minHeight != value)
				{
					_minHeight = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the smallest width the panel can be resized to.
		/// </summary>
		[
		C1Description("C1SplitterPanel.MinWidth", "The smallest width the panel can be resized to."),
		C1Category("Layout"),
		DefaultValue(20),
		]
		public int MinWidth
		{
			get { return _minWidth; }
			set
			{
				if (value < 0)
					value = 0;
				if (_minWidth != value)
				{
					_minWidth = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size of the panel, in per cent of the room left for it, used when
		/// KeepRelativeSize is set.
		/// </summary>
		[
		C1Description("C1SplitterPanel.SizeRatio", "The size of the panel in per cent of the room left for it, used when KeepRelativeSize is set."),
		C1Category("Layout"),
		DefaultValue(DefaultValues.DefaultSplitPercent),
		]
		public double SizeRatio
		{
			get { return _sizeRatio; }
			set
			{
				if (value < DefaultValues.MinPercent)
					value = DefaultValues.MinPercent;
				if (value > DefaultValues.MaxPercent)
					value = DefaultValues.MaxPercent;
				if (_sizeRatio != value)
				{
					_sizeRatio = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel keeps its size as SizeRatio per cent
		/// of the room left for it instead of Height or Width.
		/// </summary>
		[
		C1Description("C1SplitterPanel.KeepRelativeSize", "Indicates whether the panel keeps its size as a percentage of the room left for it."),
		C1Category("Layout"),
		DefaultValue(false),
		]
		public bool KeepRelativeSize
		{
			get { return _keepRelativeSize; }
			set
			{
				if (_keepRelativeSize != value)
				{
					_keepRelativeSize = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of the border around the panel.
		/// </summary>
		[
		C1Description("C1SplitterPanel.BorderWidth", "The width of the border around the panel."),
		C1Category("Layout"),
		DefaultValue(0),
		]
		public int BorderWidth
		{
			get { return _borderWidth; }
			set
			{
				if (value < 0)
					value = 0;
				if (value > DefaultValues.HeaderHeight)
					value = DefaultValues.HeaderHeight;
				if (_borderWidth != value)
				{
					_borderWidth = value;
					RequestLayout();
				}
			}
		}

		#endregion

		#region Behavior properties

		/// <summary>
		/// Gets or sets a value indicating whether the panel is expanded; false collapses a
		/// collapsible panel and hides any other.
		/// </summary>
		[
		C1Description("C1SplitterPanel.Visible", "Indicates whether the panel is expanded; false collapses a collapsible panel and hides any other."),
		C1Category("Behavior"),
		DefaultValue(true),
		]
		public new bool Visible
		{
			get { return _visible; }
			set
			{
				if (_visible != value)
				{
					_visible = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel can be resized with its splitter.
		/// </summary>
		[
		C1Description("C1SplitterPanel.Resizable", "Indicates whether the panel can be resized with its splitter."),
		C1Category("Behavior"),
		DefaultValue(true),
		]
		public bool Resizable
		{
			get { return _resizable; }
			set
			{
				if (_resizable != value)
				{
					_resizable = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel collapses to its collapsing area.
		/// </summary>
		[
		C1Description("C1SplitterPanel.Collapsible", "Indicates whether the panel collapses to its collapsing area."),
		C1Category("Behavior"),
		DefaultValue(false),
		]
		public bool Collapsible
		{
			get { return _collapsible; }
			set
			{
				if (_collapsible != value)
				{
					_collapsible = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panels are resized while the splitter is
		/// dragged, rather than when it is released.
		/// </summary>
		[
		C1Description("C1SplitterPanel.ResizeWhileDragging", "Indicates whether the panels are resized while the splitter is dragged."),
		C1Category("Behavior"),
		DefaultValue(false),
		]
		public bool ResizeWhileDragging
		{
			get { return _resizeWhileDragging; }
			set { _resizeWhileDragging = value; }
		}

		/// <summary>
		/// Gets or sets the tooltip text of the close button; empty means the container's.
		/// </summary>
		[
		C1Description("C1SplitterPanel.CloseButtonToolTip", "Tooltip text of the close button; empty means the container's."),
		C1Category("Behavior"),
		DefaultValue(""),
		Localizable(true),
		]
		public string CloseButtonToolTip
		{
			get { return _closeTT; }
			set { _closeTT = value ?? string.Empty; }
		}

		/// <summary>
		/// Gets or sets the tooltip text of the collapsing handle of the expanded panel; empty
		/// means the container's.
		/// </summary>
		[
		C1Description("C1SplitterPanel.CollapsingToolTip", "Tooltip text of the collapsing handle of the expanded panel; empty means the container's."),
		C1Category("Behavior"),
		DefaultValue(""),
		Localizable(true),
		]
		public string CollapsingToolTip
		{
			get { return _collapsingTT; }
			set { _collapsingTT = value ?? string.Empty; }
		}

		/// <summary>
		/// Gets or sets the tooltip text of the expanding handle of the collapsed panel; empty
		/// means the container's.
		/// </summary>
		[
		C1Description("C1SplitterPanel.CollapsedToolTip", "Tooltip text of the expanding handle of the collapsed panel; empty means the container's."),
		C1Category("Behavior"),
		DefaultValue(""),
		Localizable(true),
		]
		public string CollapsedToolTip
		{
			get { return _collapsedTT; }
			set { _collapsedTT = value ?? string.Empty; }
		}

		#endregion

		#region Appearance properties

		/// <summary>
		/// Gets or sets a value indicating whether the panel shows its header.
		/// </summary>
		[
		C1Description("C1SplitterPanel.HasCaption", "Indicates whether the panel shows its header."),
		C1Category("Appearance"),
		DefaultValue(true),
		]
		public bool HasCaption
		{
			get { return _hasCaption; }
			set
			{
				if (_hasCaption != value)
				{
					_hasCaption = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the header shows a close button.
		/// </summary>
		[
		C1Description("C1SplitterPanel.ShowCloseButton", "Indicates whether the header shows a close button."),
		C1Category("Appearance"),
		DefaultValue(false),
		]
		public bool ShowCloseButton
		{
			get { return _showCloseButton; }
			set
			{
				if (_showCloseButton != value)
				{
					_showCloseButton = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel shows the collapsing area with its handle.
		/// </summary>
		[
		C1Description("C1SplitterPanel.ShowCollapsingPane", "Indicates whether the panel shows the collapsing area with its handle."),
		C1Category("Appearance"),
		DefaultValue(false),
		]
		public bool ShowCollapsingPane
		{
			get { return _showCollapsingPane; }
			set
			{
				if (_showCollapsingPane != value)
				{
					_showCollapsingPane = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the header text.
		/// </summary>
		[
		C1Description("C1SplitterPanel.HeaderTextAlign", "The alignment of the header text."),
		C1Category("Appearance"),
		DefaultValue(PanelTextAlign.Left),
		]
		public PanelTextAlign HeaderTextAlign
		{
			get { return _headerTextAlign; }
			set
			{
				if (_headerTextAlign != value)
				{
					_headerTextAlign = value;
					RequestLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the header text; empty means the container's HeaderForeColor.
		/// </summary>
		[
		C1Description("C1SplitterPanel.HeaderForeColor", "The color of the header text; empty means the container's."),
		C1Category("Appearance"),
		]
		public Color HeaderForeColor
		{
			get { return _headerForeColor.IsEmpty && _container != null ? _container.HeaderForeColor : _headerForeColor; }
			set
			{
				if (_headerForeColor != value)
				{
					_headerForeColor = value;
					RequestLayout();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeaderForeColor()
		{
			return !_headerForeColor.IsEmpty;
		}

		/// <summary>
		/// Gets or sets the color of the border around the panel; empty means the container's
		/// BorderColor, or its FixedLineColor when that is empty too.
		/// </summary>
		[
		C1Description("C1SplitterPanel.BorderColor", "The color of the border around the panel; empty means the container's."),
		C1Category("Appearance"),
		]
		public Color BorderColor
		{
			get
			{
				if (!_borderColor.IsEmpty || _container == null)
					return _borderColor;
				return _container.BorderColor.IsEmpty ? _container.FixedLineColor : _container.BorderColor;
			}
			set
			{
				if (_borderColor != value)
				{
					_borderColor = value;
					RequestLayout();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBorderColor()
		{
			return !_borderColor.IsEmpty;
		}

		#endregion

		#region Internals

		internal C1SplitContainer SplitContainer
		{
			get { return _container; }
		}

		internal PanelHostPanel PanelHost
		{
			get { return _host; }
		}

		/// <summary>
		/// The splitter element of the panel, made by the layout surface for the panel's orientation.
		/// </summary>
		internal SplitterElementBase SplitterElement
		{
			get { return _splitter; }
			set { _splitter = value; }
		}

		internal bool LeftRightDocked
		{
			get { return _dock == PanelDockStyle.Left || _dock == PanelDockStyle.Right; }
		}

		/// <summary>
		/// The room left along the panel's axis when its turn came in the last layout.
		/// </summary>
		internal int LastFullSize
		{
			get { return _lastFullSize; }
			set { _lastFullSize = value; }
		}

		/// <summary>
		/// The height in effect: SizeRatio per cent of LastFullSize for a top or bottom panel
		/// that keeps its relative size, else Height.
		/// </summary>
		internal int HeightInt
		{
			get { return _keepRelativeSize && !LeftRightDocked ? RelativeSize : _height; }
		}

		internal int WidthInt
		{
			get { return _keepRelativeSize && LeftRightDocked ? RelativeSize : _width; }
		}

		private int RelativeSize
		{
			get { return (int)Math.Round(_lastFullSize * _sizeRatio / 100); }
		}

		/// <summary>
		/// The header back colour in effect.
		/// </summary>
		internal Color Color
		{
			get { return _container.HeaderBackColor; }
		}

		internal Color LineBelowColor
		{
			get { return _container.FixedLineColor; }
		}

		internal bool InDesignMode
		{
			get { return DesignMode || (_container != null && _container.InDesignMode); }
		}

		/// <summary>
		/// Joins the panel to a container, or only drops the link when the container is null.
		/// </summary>
		internal void SetSplitContainer(C1SplitContainer container)
		{
			Disconnect();
			_container = container;
			if (container != null)
			{
				if (Parent != container)
					container.Controls.Add(this);
				if (container.UpdateNestedContainers)
					Connect();
			}
		}

		internal void ToggleCollapsed()
		{
			if (_collapsible)
				Visible = !_visible;
		}

		/// <summary>
		/// Expands the panel and collapses the other collapsible panels, so that it gets their room.
		/// </summary>
		internal void Maximize()
		{
			if (_container != null)
			{
				PanelCollection panels = _container.Panels;
				panels.BeginUpdate();
				foreach (C1SplitterPanel p in panels)
					if (p != this && p.Collapsible)
						p.Visible = false;
				Visible = true;
				panels.EndUpdate();
			}
		}

		/// <summary>
		/// Takes the panel out of its container; the other panels share its room.
		/// </summary>
		internal void Close()
		{
			if (_container != null)
				_container.Panels.Remove(this);
		}

		protected internal virtual void OnDrawHeader(DrawHeaderEventArgs e)
		{
			if (DrawHeader != null)
				DrawHeader(this, e);
		}

		protected internal virtual void OnDrawSplitter(DrawSplitterEventArgs e)
		{
			if (DrawSplitter != null)
				DrawSplitter(this, e);
		}

		/// <summary>
		/// Passes a change of the container's property that kind names on to the split
		/// containers nested in the panel; a visual style only to those that follow their parent's.
		/// </summary>
		internal void OnContainerChanged(ChangeKind kind)
		{
			List<C1SplitContainer> nested = new List<C1SplitContainer>();
			FindNested(this, nested);
			foreach (C1SplitContainer c in nested)
				ApplyChange(c, kind);
		}

		/// <summary>
		/// From now on a split container added to the panel takes on the container's style.
		/// </summary>
		internal void Connect()
		{
			ControlAdded -= OnNestedAdded;
			ControlAdded += OnNestedAdded;
		}

		internal void Disconnect()
		{
			ControlAdded -= OnNestedAdded;
		}

		#endregion

		#region Private

		private void RequestLayout()
		{
			if (_container != null)
				_container.Panels.RequestLayout();
		}

		private static void FindNested(Control parent, List<C1SplitContainer> nested)
		{
			foreach (Control c in parent.Controls)
			{
				C1SplitContainer sc = c as C1SplitContainer;
				if (sc != null)
					nested.Add(sc);
				else
					FindNested(c, nested);
			}
		}

		private void OnNestedAdded(object sender, ControlEventArgs e)
		{
			C1SplitContainer nested = e.Control as C1SplitContainer;
			if (nested != null && _container != null && !_container.Initializing)
				foreach (ChangeKind kind in Enum.GetValues(typeof(ChangeKind)))
					ApplyChange(nested, kind);
		}

		private void ApplyChange(C1SplitContainer nested, ChangeKind kind)
		{
			if (kind == ChangeKind.VisualStyle)
			{
				if (nested.UseParentVisualStyle)
					nested.InnerVisualStyle = _container.VisualStyle;
				return;
			}
			string name;
			switch (kind)
			{
				case ChangeKind.CloseToolTip: name = "CloseButtonToolTip"; break;
				case ChangeKind.CollAreaColor: name = "CollapsingAreaColor"; break;
				case ChangeKind.CollCueColor: name = "CollapsingCueColor"; break;
				case ChangeKind.EnlargeCollHandle: name = "EnlargeCollapsingHandle"; break;
				case ChangeKind.CollapsedTT: name = "CollapsedToolTip"; break;
				case ChangeKind.CollapsingTT: name = "CollapsingToolTip"; break;
				case ChangeKind.ScBackColor: name = "BackColor"; break;
				case ChangeKind.ScForeColor: name = "ForeColor"; break;
				case ChangeKind.ScFont: name = "Font"; break;
				default: name = kind.ToString(); break;
			}
			PropertyInfo pi = typeof(C1SplitContainer).GetProperty(name);
			pi.SetValue(nested, pi.GetValue(_container, null), null);
		}

		#endregion

		#region Overrides

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			RequestLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _container != null)
				_container.Panels.Remove(this);
			base.Dispose(disposing);
		}

		#endregion
	}
}
