/*
 * Hosts a collection of resizable panels that a SplitSurface element lays out and paints, and
 * holds the style settings those panels share: splitter, header, collapsing handle, tooltip and
 * border. Most style setters clamp or default the value, store it, call NotifyPanelsChanged so
 * each panel gets OnContainerChanged with a ChangeKind, and then either re-arrange the surface
 * (RefreshSurface) or lay it out again (LayoutSurface) when sizes change. The _initializing flag
 * turns off notifying, arranging and painting during construction, during ISupportInitialize
 * batches, while a visual style is applied and from Dispose on. Close-button and collapse-handle
 * images are built lazily by recoloring templates and cached until a related color or size setting
 * disposes them. Themes arrive through ThemeChanged and are applied either as a predefined visual
 * style plus default settings or key by key.
 */
namespace C1.Win.C1SplitContainer
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using C1.Framework;
	using C1.Util.Licensing;
	using C1.Win.C1Themes.Shared;
	using C1.Win.C1SplitContainer.Localization;
	using ToolTipGradient = C1.Win.C1SuperTooltip.BackgroundGradient;

	/// <summary>
	/// Container for resizable docked panels.
	/// </summary>
	[ComVisible(true),
	ClassInterface(ClassInterfaceType.AutoDispatch),
	LicenseProvider(typeof(System.ComponentModel.LicenseProvider)),
	ToolboxBitmap(typeof(C1.Win.C1SplitContainer.C1SplitContainer), "C1SplitContainer.png"),
	ToolboxItem(true),
	Designer("C1.Win.C1SplitContainer.Design.SplitContainerDesigner, C1.Win.C1SplitContainer.4.Design, Version=4.0.20162.188, Culture=neutral, PublicKeyToken=79882d576c6336da")]
	[C1Description("C1SplitContainer", "Container for resizable docked panels.")]
	public class C1SplitContainer : XView, ISupportInitialize, IC1ThemeControl
	{
		#region Themes

		/// <summary>
		/// Theme keys are path-like strings of product folder, group folder and setting name;
		/// SetThemeAuthoredValues looks each one up in the theme and falls back to a default when
		/// it is absent.
		/// </summary>
		private const string PROD_DIR							= "C1SplitContainer\\";
		private const string VISUAL_STYLE_KEY					= PROD_DIR + "VisualStyle";
		private const string COMMON_DIR							= PROD_DIR + "Common\\";
		private const string SPLITTER_DIR						= PROD_DIR + "Splitter\\";
		private const string COLLAPSING_AREA_DIR				= PROD_DIR + "CollapsingArea\\";
		private const string HEADER_DIR							= PROD_DIR + "PanelHeader\\";
		private const string TOOLTIP_DIR						= PROD_DIR + "Tooltip\\";
		private const string MISC_DIR							= PROD_DIR + "Miscellaneous\\";

		// common
		private const string BACK_COLOR_KEY						= COMMON_DIR + "BackColor";
		private const string FORE_COLOR_KEY						= COMMON_DIR + "ForeColor";
		private const string FONT_KEY							= COMMON_DIR + "Font";
		// splitter
		private const string SPLITTER_COLOR_KEY					= SPLITTER_DIR + "SplitterColor";
		private const string SPLITTER_MOVING_COLOR_KEY			= SPLITTER_DIR + "SplitterMovingColor";
		private const string SPLITTER_MOVNG_OPACITY_KEY			= SPLITTER_DIR + "SplitterMovingOpacity";
		private const string SPLITTER_WIDTH_KEY					= SPLITTER_DIR + "SplitterWidth";
		private const string USE_SIZING_CURSOR_KEY				= SPLITTER_DIR + "UseSizingCursor";
		// collapsing area
		private const string COLLAPSING_AREA_COLOR_KEY			= COLLAPSING_AREA_DIR + "CollapsingAreaColor";
		private const string COLLAPSING_CUE_COLOR_KEY			= COLLAPSING_AREA_DIR + "CollapsingCueColor";
		private const string ENLARGE_COLLAPSING_HANDLE			= COLLAPSING_AREA_DIR + "EnlargeCollapsingHandle";
		// panel header
		private const string HEADER_HEIGHT_KEY					= HEADER_DIR + "HeaderHeight";
		private const string BOLD_HEADER_FONT_KEY				= HEADER_DIR + "BoldHeaderFont";
		private const string HEADER_TEXT_OFFSET_KEY				= HEADER_DIR + "HeaderTextOffset";
		private const string HEADER_BACK_COLOR_KEY				= HEADER_DIR + "HeaderBackColor";
		private const string HEADER_FORE_COLOR_KEY				= HEADER_DIR + "HeaderForeColor";
		private const string LINE_BELOW_HEADER					= HEADER_DIR + "LineBelowHeader";
		private const string HEADER_LINE_WIDTH					= HEADER_DIR + "HeaderLineWidth";
		// tooltip
		private const string TOOLTIP_GRADIENT					= TOOLTIP_DIR + "Gradient";
		private const string TOOLTIP_BACK_COLOR					= TOOLTIP_DIR + "Background";
		private const string TOOLTIP_FORE_COLOR					= TOOLTIP_DIR + "TextColor";
		private const string TOOLTIP_FONT						= TOOLTIP_DIR + "Font";
		private const string TOOLTIP_HAS_BORDER					= TOOLTIP_DIR + "HasBorder";
		private const string TOOLTIP_BORDER_COLOR				= TOOLTIP_DIR + "BorderColor";
		private const string TOOLTIP_HAS_SHADOW					= TOOLTIP_DIR + "HasShadow";
		private const string TOOLTIP_ROUNDED_CORNERS			= TOOLTIP_DIR + "RoundedCorners";
		private const string TOOLTIP_USES_FADING				= TOOLTIP_DIR + "UseFading";
		// other
		private const string FIXED_LINE_WIDTH					= MISC_DIR + "FixedLineWidth";
		private const string FIXED_LINE_COLOR					= MISC_DIR + "FixedLineColor";
		private const string BORDER_COLOR						= MISC_DIR + "BorderColor";

		#endregion

		/// <summary>
		/// Root layout element. It is created last in the constructor and assigned to Element, so
		/// _surf is null until then and anything that touches it must be guarded by _initializing.
		/// </summary>
		private SplitSurface _surf;
		private PanelCollection _panels;
		/// <summary>
		/// An empty Color in _borderColor, _collHandleColor, _headerBackColor or _headerForeColor
		/// means "not set" and readers fall back to another color. The setters for _collExpColor,
		/// _fixedLineColor, _splitterColor and _splitterMovingColor swap an empty value for a
		/// default instead.
		/// </summary>
		private Color _borderColor, _collExpColor, _collHandleColor, _fixedLineColor, _headerBackColor, _headerForeColor, _splitterColor, _splitterMovingColor;
		private double _splitterMovingOpacity = 0.5;
		private int _borderWidth, _splitterWidth = 4, _fixedLineWidth = 1, _headerHeight = 21, _headerTextOffset = 6, _headerLineWidth;
		private VisualStyleState<VisualStyle> _visualStyle;
		/// <summary>
		/// _tooltipFontSet is true only after ToolTipFont gets a non-null font. While it is false
		/// the tooltip font follows the control's Font (see OnFontChanged).
		/// </summary>
		private bool _useSizingCursor = true, _enlargeCollapsingHandle, _boldHeaderFont = true, _lineBelowHeader = true, _updateNested = true, _useParentStyle = true, _tooltipFontSet;
		/// <summary>
		/// True during construction, between BeginInit and EndInit, while InnerVisualStyle applies
		/// a scheme, and from Dispose on. While true, notifications, surface arrangement and
		/// painting are skipped.
		/// </summary>
		private bool _initializing;
		/// <summary>
		/// Close-button images in normal, hot and pressed states. Null means "not built yet"; the
		/// getters create them on demand.
		/// </summary>
		private Image _closeBN, _closeBH, _closeBP;
		private Image _leftC, _leftE, _rightC, _rightE;
		private Image _topC, _topE, _bottomC, _bottomE;
		/// <summary>
		/// Template strips with four frames each, from which the directional collapse images above
		/// are cut.
		/// </summary>
		private Image _vCollapseSet, _hCollapseSet;
		private string _closeTT, _collapsedTT, _collapsingTT;
		private EventHandler _tabStopChanged, _paddingChanged, _backgroundImageChanged, _backgroundImageLayoutChanged;
		private ControlEventHandler _controlAdded, _controlRemoved;

		/// <summary>
		/// Initializes the <see cref="C1SplitContainer"/> class.
		/// </summary>	
		static C1SplitContainer()
		{
			// Runs once before the type is first used. It wraps the provider currently registered
			// for object, so type descriptions for every type in the process go through
			// SiteAwareTypeDescriptionProvider from then on.
			TypeDescriptor.AddProvider(new SiteAwareTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object))), typeof(object));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1SplitContainer"/> class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public C1SplitContainer()
		{
			// Runtime license validation runs only when the calling assembly fails
			// ScUtil.CheckKnownSignatures. NoInlining on the constructor keeps GetCallingAssembly
			// pointing at the code that creates the control, not at a caller one frame higher.
			if (!ScUtil.CheckKnownSignatures(System.Reflection.Assembly.GetCallingAssembly()))
				RuntimeLicense.ValidateRuntimeLicense(typeof(C1SplitContainer), this);

			// Set before any property assignment, so setters that would notify panels or arrange
			// the surface do nothing while _surf is still null.
			_initializing = true;

			// ContainerControl lets the control host child controls. Opaque suppresses background
			// erasing (OnBackColorChanged drops it for translucent colors). Selectable false keeps
			// focus from landing on the container itself.
			SetStyle(ControlStyles.ContainerControl, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.Selectable, false);

			// Tracks the ambient "VisualStyle" value from the parent chain, with Custom as the
			// default; OnParentChanged and OnAmbientChangedVisualStyle read it through GetValue.
			_visualStyle = new VisualStyleState<VisualStyle>(this, "VisualStyle", VisualStyle.Custom);
			AutoSizeElement = AutoSizeElement.Both;
			BorderStyle = BorderStyle.None;
			Padding = Padding.Empty;
			ScrollBars = ScrollBars.None;
			TabStop = false;
			Text = string.Empty;

			// The collection keeps a back-reference to this container and must exist before
			// SetDefaultTooltipValues or the surface are built.
			_panels = new PanelCollection(this);
			_collExpColor = DefaultColors.HighlightColor;
			_splitterColor = DefaultColors.SplitterBorderColor;
			_splitterMovingColor = DefaultColors.TextColor;
			_fixedLineColor = DefaultColors.DefaultBorderColor;

			// Fills the tooltip text fields and tooltip look directly, without going through
			// setters, so no panel is notified during construction.
			SetDefaultTooltipValues();

			// The surface is built only after panels and colors exist. The flag is cleared only
			// after Element is assigned, so every RefreshSurface call made earlier in the
			// constructor was a no-op.
			_surf = new SplitSurface(this);
			Element = _surf;
			_initializing = false;
		}

		#region Component - dispose, initialize

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="C1SplitContainer"/> control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Raising the flag first keeps panel removal and image disposal from triggering
			// notifications, surface arrangement or painting on a control being torn down.
			_initializing = true;
			if (disposing)
			{
				// Panels are cleared before the cached images are released; managed clean-up
				// happens only when disposing is true.
				_panels.Clear(true);
				DisposeCollapsingImages();
				DisposeCloseButtonImages();
			}
			base.Dispose(disposing);
		}

		void ISupportInitialize.BeginInit()
		{
			_initializing = true;
		}

		/// <summary>
		/// Clearing the flag does not replay the notifications skipped during the batch. Instead
		/// the surface is marked dirty so its next layout picks up every change at once.
		/// </summary>
		void ISupportInitialize.EndInit()
		{
			_initializing = false;
			_surf.SetDirty();
		}

		/// <summary>
		/// Read by panels and the surface to skip work while the container is in a batch update or
		/// being disposed.
		/// </summary>
		internal bool Initializing
		{
			get { return _initializing; }
		}
		internal bool InDesignMode
		{
			get { return DesignMode; }
		}

		internal SplitSurface Surface
		{
			get { return _surf; }
		}
		internal bool Rtl
		{
			get { return RightToLeft == RightToLeft.Yes; }
		}

		/// <summary>
		/// Marks the surface dirty, matches it to ClientSize and lays it out with a short-lived
		/// Graphics. That Graphics uses the control's smoothing and text hints so measurements
		/// agree with painting. The method does not check _initializing, so each caller does.
		/// </summary>
		internal void LayoutSurface()
		{
			_surf.SetDirty();
			_surf.Size = ClientSize;
			using (Graphics g = CreateGraphics())
			{
				g.SmoothingMode = SmoothingMode;
				g.TextRenderingHint = TextRenderingHint;
				_surf.Layout(g);
			}
		}

		/// <summary>
		/// Re-arranges the existing layout without resizing it; during initialization the call does
		/// nothing.
		/// </summary>
		internal void RefreshSurface()
		{
			if (!_initializing)
				_surf.Arrange();
		}

		/// <summary>
		/// Returns false only when the control is sited in design mode and its SurfaceDesigner
		/// reports it is not yet initialized. At run time, or without a designer host, it is always
		/// true.
		/// </summary>
		private bool DesignerInitialized
		{
			get
			{
				ISite site = Site;
				if (site != null && site.DesignMode)
				{
					System.ComponentModel.Design.IDesignerHost host = (System.ComponentModel.Design.IDesignerHost)site.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
					if (host != null)
					{
						SurfaceDesigner designer = host.GetDesigner(this) as SurfaceDesigner;
						if (designer != null && !designer.IsInitialized())
							return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Reading asks VisualStyleStore for the scheme matching this control. Writing ignores
		/// Custom, an unchanged value and a disposed control.
		/// </summary>
		internal VisualStyle InnerVisualStyle
		{
			get { return VisualStyleStore.FindColorScheme(this); }
			set
			{
				if (value != VisualStyle.Custom && value != InnerVisualStyle && !IsDisposed)
				{
					// The previous flag is saved and the flag forced on, so the many property
					// setters that ApplyColorScheme calls skip their own notifications. Afterwards
					// one VisualStyle notification and one arrange follow, but only if the control
					// was not already initializing; otherwise the flag stays raised for the outer
					// batch.
					bool initializing = _initializing;
					_initializing = true;
					VisualStyleStore.ApplyColorScheme(this, value);
					if (!initializing)
					{
						_initializing = false;
						NotifyPanelsChanged(ChangeKind.VisualStyle);
						RefreshSurface();
					}
				}
			}
		}

		/// <summary>
		/// Each panel's OnContainerChanged is called with the kind of change. Nothing is sent while
		/// initializing or when UpdateNestedContainers is false. So after UpdateNestedContainers =
		/// false, setting SplitterColor updates only the container's field and the panels are not
		/// told.
		/// </summary>
		internal void NotifyPanelsChanged(ChangeKind kind)
		{
			if (!_initializing && _updateNested)
				foreach (C1SplitterPanel p in _panels)
					p.OnContainerChanged(kind);
		}

		#endregion

		#region Property handlers

		/// <summary>
		/// Gets the collection of panels.
		/// </summary>
		[
		C1Description("C1SplitContainer.Panels", "The collection of panels."),
		C1Category("Behavior"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		]
		public PanelCollection Panels
		{
			get { return _panels; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializePanels()
		{
			// Panels are written by the designer only when the collection has at least one item;
			// the Content visibility above makes the designer serialize the items, not the
			// collection object.
			return _panels.Count > 0;
		}

		/// <summary>
		/// Gets or sets a value indicating whether changes to the style properties affect
		/// the nested split containers as well.
		/// </summary>
		[
		C1Description("C1SplitContainer.UpdateNestedContainers", "Indicates whether changes to the style properties affect the nested split containers as well."),
		C1Category("Behavior"),
		DefaultValue(true),
		RefreshProperties(RefreshProperties.Repaint),
		]
		public bool UpdateNestedContainers
		{
			get { return _updateNested; }
			set
			{
				// Switching the flag connects or disconnects every existing panel. During
				// initialization only the flag is stored and no panel is touched.
				if (_updateNested != value)
				{
					_updateNested = value;
					if (!_initializing)
						foreach (C1SplitterPanel p in _panels)
							if (value)
								p.Connect();
							else
								p.Disconnect();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the containing form's visual style instead of this object's own.
		/// </summary>
		[
		DefaultValue(true),
		RefreshProperties(RefreshProperties.Repaint),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		]
		public bool UseParentVisualStyle
		{
			// Reports true only when following the parent is enabled and the current scheme is not
			// Custom. The setter just stores the flag and applies nothing.
			get { return _useParentStyle && InnerVisualStyle != VisualStyle.Custom; }
			set { _useParentStyle = value; }
		}

		/// <summary>
		/// Gets or sets the visual style for the <see cref="C1SplitContainer"/> control.
		/// </summary>
		[
		C1Description("C1SplitContainer.VisualStyle", "Gets or sets the visual style for the C1SplitContainer control."),
		C1Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		RefreshProperties(RefreshProperties.Repaint),
		]
		public VisualStyle VisualStyle
		{
			get { return InnerVisualStyle; }
			set
			{
				// An explicit non-Custom style is applied and ambient tracking for "VisualStyle"
				// is suppressed. Any assignment, even Custom, stops following the parent style.
				if (value != VisualStyle.Custom)
				{
					InnerVisualStyle = value;
					VisualStyleState<VisualStyle>.SuppressAmbient(this, "VisualStyle");
				}
				_useParentStyle = false;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeVisualStyle()
		{
			return !UseParentVisualStyle;
		}

		/// <summary>
		/// Applies the ambient value through the VisualStyle setter, which clears _useParentStyle,
		/// then sets it back to true. An ambient Custom value leaves the colors as they are.
		/// </summary>
		public void ResetVisualStyle()
		{
			VisualStyle = _visualStyle.GetValue();
			_useParentStyle = true;
		}

		/// <summary>
		/// Applies the parent's style only when following it, not initializing, the ambient value
		/// is not Custom, and any design-time SurfaceDesigner has finished initializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected void OnAmbientChangedVisualStyle()
		{
			if (!_initializing && UseParentVisualStyle)
			{
				VisualStyle vs = _visualStyle.GetValue();
				if (vs != VisualStyle.Custom && DesignerInitialized)
					InnerVisualStyle = vs;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the sizing cursor should appear
		/// for splitters instead of the split cursor.
		/// </summary>
		[
		C1Description("C1SplitContainer.UseSizingCursor", "Indicates whether the sizing cursor should appear for splitters instead of the split cursor."),
		C1Category("Appearance"),
		DefaultValue(true),
		Localizable(true),
		]
		public bool UseSizingCursor
		{
			get { return _useSizingCursor; }
			set
			{
				// Like most setters here, an unchanged value is a no-op; otherwise panels are
				// notified and the surface re-arranged.
				if (_useSizingCursor != value)
				{
					_useSizingCursor = value;
					NotifyPanelsChanged(ChangeKind.UseSizingCursor);
					RefreshSurface();
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color of a C1SplitContainer.
		/// </summary>
		[
		Localizable(true), 
		C1Category("Appearance"), 
		C1Description("C1SplitContainer.BorderColor", "Specifies the border color of a C1SplitContainer.")
		]
		public Color BorderColor
		{
			get { return _borderColor; }
			set
			{
				if (_borderColor != value)
				{
					_borderColor = value;
					NotifyPanelsChanged(ChangeKind.BorderColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBorderColor()
		{
			// Color.Empty is the default, so a border color is serialized only when one has been
			// set.
			return !BorderColor.IsEmpty;
		}

		public void ResetBorderColor()
		{
			BorderColor = Color.Empty;
		}

		/// <summary>
		/// Gets or sets the color of a fixed dividing line.
		/// </summary>
		[
		C1Description("C1SplitContainer.FixedLineColor", "The color of a fixed dividing line."),
		C1Category("Appearance"),
		RefreshProperties(RefreshProperties.Repaint),
		Localizable(true),
		]
		public Color FixedLineColor
		{
			get { return _fixedLineColor; }
			set
			{
				// Empty is replaced by the default border color. The collapse images are disposed
				// because VCollapseSet and HCollapseSet recolor their templates from
				// FixedLineColor and also use it as the fallback cue color.
				if (value.IsEmpty)
					value = DefaultColors.DefaultBorderColor;
				if (_fixedLineColor != value)
				{
					_fixedLineColor = value;
					DisposeCollapsingImages();
					NotifyPanelsChanged(ChangeKind.FixedLineColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeFixedLineColor()
		{
			return FixedLineColor != DefaultColors.DefaultBorderColor;
		}

		public void ResetFixedLineColor()
		{
			FixedLineColor = DefaultColors.DefaultBorderColor;
		}

		/// <summary>
		/// Gets or sets the tooltip text for the Close button of a panel.
		/// </summary>
		[
		C1Description("C1SplitContainer.CloseButtonToolTip", "Tooltip text for the Close button of a panel."),
		C1Category("Behavior"),
		Localizable(true),
		]
		public string CloseButtonToolTip
		{
			get { return _closeTT; }
			set
			{
				// Null becomes an empty string, so the getter never returns null and the
				// comparison with the default works. Only panels are notified; the surface is not
				// re-arranged.
				if (value == null)
					value = string.Empty;
				if (_closeTT != value)
				{
					_closeTT = value;
					NotifyPanelsChanged(ChangeKind.CloseToolTip);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCloseButtonToolTip()
		{
			return CloseButtonToolTip != DefaultValues.CloseButtonTip;
		}

		public void ResetCloseButtonToolTip()
		{
			CloseButtonToolTip = DefaultValues.CloseButtonTip;
		}

		/// <summary>
		/// Gets or sets the color of the collapsing area.
		/// </summary>
		[
		C1Description("C1SplitContainer.CollapsingAreaColor", "The color of the collapsing area."),
		C1Category("Appearance"),
		Localizable(true),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Color CollapsingAreaColor
		{
			get { return _collExpColor; }
			set 
			{
				// Empty becomes the highlight color. The collapse images are kept because they do
				// not use this color.
				if (value.IsEmpty)
					value = DefaultColors.HighlightColor;
				if (_collExpColor != value)
				{
					_collExpColor = value;
					NotifyPanelsChanged(ChangeKind.CollAreaColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCollapsingAreaColor()
		{
			return CollapsingAreaColor != DefaultColors.HighlightColor;
		}

		public void ResetCollapsingAreaColor()
		{
			CollapsingAreaColor = DefaultColors.HighlightColor;
		}

		/// <summary>
		/// Gets or sets the color of a small triangle drawing on the collapsing handle.
		/// </summary>
		[
		C1Description("C1SplitContainer.CollapsingCueColor", "The color of a small triangle drawing on the collapsing handle."),
		C1Category("Appearance"),
		Localizable(true),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Color CollapsingCueColor
		{
			get { return _collHandleColor; }
			set 
			{
				// Empty is allowed here and means the cue in the collapse images takes
				// FixedLineColor; any change drops the cached images so they are rebuilt with the
				// new color.
				if (_collHandleColor != value)
				{
					_collHandleColor = value;
					DisposeCollapsingImages();
					NotifyPanelsChanged(ChangeKind.CollCueColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCollapsingCueColor()
		{
			return !CollapsingCueColor.IsEmpty;
		}

		public void ResetCollapsingCueColor()
		{
			CollapsingCueColor = Color.Empty;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the large image should appear as the collapsing handle.
		/// </summary>
		[
		C1Description("C1SplitContainer.EnlargeCollapsingHandle", "Indicates whether the large image should appear as the collapsing handle."),
		C1Category("Appearance"),
		DefaultValue(false),
		Localizable(true),
		]
		public bool EnlargeCollapsingHandle
		{
			get { return _enlargeCollapsingHandle; }
			set 
			{
				// The images are disposed even during initialization, because the small and large
				// templates differ. Outside initialization a full layout follows, since
				// CollapsingAreaWidth changes with this flag.
				if (_enlargeCollapsingHandle != value)
				{
					_enlargeCollapsingHandle = value;
					DisposeCollapsingImages();
					if (!_initializing)
					{
						LayoutSurface();
						NotifyPanelsChanged(ChangeKind.EnlargeCollHandle);
					}
				}
			}
		}

		internal int CollapsingAreaWidth
		{
			// The base width is 11 for the large handle and 7 for the small one, then passed
			// through ScUtil.Scale.
			get { return ScUtil.Scale(_enlargeCollapsingHandle ? 11 : 7); }
		}

		/// <summary>
		/// Gets or sets the tooltip text for the expanding handle of a collapsed panel.
		/// </summary>
		[
		C1Description("C1SplitContainer.CollapsedToolTip", "Tooltip text for the expanding handle of a collapsed panel."),
		C1Category("Behavior"),
		Localizable(true),
		]
		public string CollapsedToolTip
		{
			get { return _collapsedTT; }
			set 
			{
				// Same null-to-empty rule as CloseButtonToolTip; serialized only when it differs
				// from DefaultValues.ExpandText.
				if (value == null)
					value = string.Empty;
				if (_collapsedTT != value)
				{
					_collapsedTT = value;
					NotifyPanelsChanged(ChangeKind.CollapsedTT);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCollapsedToolTip()
		{
			return CollapsedToolTip != DefaultValues.ExpandText;
		}

		public void ResetCollapsedToolTip()
		{
			CollapsedToolTip = DefaultValues.ExpandText;
		}

		/// <summary>
		/// Gets or sets the tooltip text for the collapsing handle of an expanded panel.
		/// </summary>
		[
		C1Description("C1SplitContainer.CollapsingToolTip", "Tooltip text for the collapsing handle of an expanded panel."),
		C1Category("Behavior"),
		Localizable(true),
		]
		public string CollapsingToolTip
		{
			get { return _collapsingTT; }
			set
			{
				// Same null-to-empty rule; serialized only when it differs from
				// DefaultValues.MinimizeText.
				if (value == null)
					value = string.Empty;
				if (_collapsingTT != value)
				{
					_collapsingTT = value;
					NotifyPanelsChanged(ChangeKind.CollapsingTT);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCollapsingToolTip()
		{
			return CollapsingToolTip != DefaultValues.MinimizeText;
		}

		public void ResetCollapsingToolTip()
		{
			CollapsingToolTip = DefaultValues.MinimizeText;
		}

		/// <summary>
		/// Gets or sets the background color of a C1SplitterPanel header.
		/// </summary>
		[
		C1Description("C1SplitContainer.HeaderBackColor", "The background color of a C1SplitterPanel header."),
		C1Category("Appearance"),
		Localizable(true),
		]
		public Color HeaderBackColor
		{
			get { return _headerBackColor; }
			set 
			{ 
				// Empty is allowed and is the serialization default.
				if (_headerBackColor != value)
				{
					_headerBackColor = value;
					NotifyPanelsChanged(ChangeKind.HeaderBackColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeaderBackColor()
		{
			return !HeaderBackColor.IsEmpty;
		}

		public void ResetHeaderBackColor()
		{
			HeaderBackColor = Color.Empty;
		}

		/// <summary>
		/// Gets or sets the foreground color of a C1SplitterPanel header.
		/// </summary>
		[
		C1Description("C1SplitContainer.HeaderForeColor", "The foreground color of a C1SplitterPanel header."),
		C1Category("Appearance"),
		Localizable(true),
		]
		public Color HeaderForeColor
		{
			get { return _headerForeColor; }
			set
			{
				// The normal close-button image takes its color from this value, or from ForeColor
				// when it is empty, so the cached close images are dropped.
				if (_headerForeColor != value)
				{
					_headerForeColor = value;
					DisposeCloseButtonImages();
					NotifyPanelsChanged(ChangeKind.HeaderForeColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeaderForeColor()
		{
			return !HeaderForeColor.IsEmpty;
		}

		public void ResetHeaderForeColor()
		{
			HeaderForeColor = Color.Empty;
		}

		/// <summary>
		/// Gets or sets the color of a splitter element.
		/// </summary>
		[
		C1Description("C1SplitContainer.SplitterColor", "The color of a splitter element."),
		C1Category("Appearance"),
		RefreshProperties(RefreshProperties.Repaint),
		Localizable(true),
		]
		public Color SplitterColor
		{
			get { return _splitterColor; }
			set 
			{
				// Empty becomes DefaultColors.SplitterBorderColor, so ResetSplitterColor and
				// assigning Color.Empty end in the same state.
				if (value.IsEmpty)
					value = DefaultColors.SplitterBorderColor;
				if (_splitterColor != value)
				{
					_splitterColor = value;
					NotifyPanelsChanged(ChangeKind.SplitterColor);
					RefreshSurface();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSplitterColor()
		{
			return SplitterColor != DefaultColors.SplitterBorderColor;
		}

		public void ResetSplitterColor()
		{
			SplitterColor = DefaultColors.SplitterBorderColor;
		}

		/// <summary>
		/// Gets or sets the color of a splitter being moved by the user.
		/// </summary>
		[
		C1Description("C1SplitContainer.SplitterMovingColor", "The color of a splitter being moved by the user."),
		C1Category("Appearance"),
		Localizable(true),
		]
		public Color SplitterMovingColor
		{
			get { return _splitterMovingColor; }
			set 
			{
				// Empty becomes DefaultColors.TextColor. Panels are notified, but the surface is
				// not re-arranged.
				if (value.IsEmpty)
					value = DefaultColors.TextColor;
				if (_splitterMovingColor != value)
				{
					_splitterMovingColor = value;
					NotifyPanelsChanged(ChangeKind.SplitterMovingColor);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSplitterMovingColor()
		{
			return SplitterMovingColor != DefaultColors.TextColor;
		}

		public void ResetSplitterMovingColor()
		{
			SplitterMovingColor = DefaultColors.TextColor;
		}

		/// <summary>
		/// Gets or sets the opacity level of a splitter being moved by the user.
		/// </summary>
		[
		C1Description("C1SplitContainer.SplitterMovingOpacity", "The opacity level of a splitter being moved by the user."),
		C1Category("Appearance"),
		DefaultValue(0.5),
		TypeConverter(typeof(OpacityConverter)),
		Localizable(true),
		]
		public double SplitterMovingOpacity
		{
			get { return _splitterMovingOpacity; }
			set
			{
				// Clamped to 0..1, so 1.7 is stored as 1 and -0.2 as 0; the comparison uses the
				// clamped value.
				if (value < 0)
					value = 0;
				if (value > 1)
					value = 1;
				if (_splitterMovingOpacity != value)
				{
					_splitterMovingOpacity = value;
					NotifyPanelsChanged(ChangeKind.SplitterMovingOpacity);
				}
			}
		}

		/// <summary>
		/// Gets or sets the border width of the split container.
		/// </summary>
		[
		Localizable(true),
		C1Description("C1SplitContainer.BorderWidth", "Specifies the border width of the split container."),
		C1Category("Layout"),
		DefaultValue(0),
		]
		public int BorderWidth
		{
			get { return _borderWidth; }
			set
			{
				// Clamped to 0..DefaultValues.HeaderHeight. A change only lays the surface out
				// again; panels are not notified.
				if (value < 0)
					value = 0;
				if (value > DefaultValues.HeaderHeight)
					value = DefaultValues.HeaderHeight;
				if (_borderWidth != value)
				{
					_borderWidth = value;
					if (!_initializing)
						LayoutSurface();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel headers use a bold font.
		/// </summary>
		[
		C1Description("C1SplitContainer.BoldHeaderFont", "Indicates whether the panel headers use a bold font."),
		C1Category("Appearance"),
		DefaultValue(true),
		Localizable(true),
		]
		public bool BoldHeaderFont
		{
			get { return _boldHeaderFont; }
			set 
			{
				if (_boldHeaderFont != value)
				{
					_boldHeaderFont = value;
					NotifyPanelsChanged(ChangeKind.BoldHeaderFont);
					RefreshSurface();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a horizontal line should appear below panel headers.
		/// </summary>
		[
		C1Description("C1SplitContainer.LineBelowHeader", "Indicates whether a horizontal line should appear below panel headers."),
		C1Category("Appearance"),
		DefaultValue(true),
		Localizable(true),
		]
		public bool LineBelowHeader
		{
			get { return _lineBelowHeader; }
			set
			{
				if (_lineBelowHeader != value)
				{
					_lineBelowHeader = value;
					NotifyPanelsChanged(ChangeKind.LineBelowHeader);
					RefreshSurface();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of a horizontal line that appears below panel headers.
		/// </summary>
		[
		C1Description("C1SplitContainer.HeaderLineWidth", "Specifies the width of a horizontal line that appears below panel headers."),
		C1Category("Layout"),
		DefaultValue(0),
		Localizable(true),
		]
		public int HeaderLineWidth
		{
			get { return _headerLineWidth; }
			set
			{
				if (value < 0)
					value = 0;
				// Clamped to 0..20. The surface is re-arranged only when the line is shown, but
				// panels are always notified.
				if (value > 20)
					value = 20;
				if (_headerLineWidth != value)
				{
					_headerLineWidth = value;
					NotifyPanelsChanged(ChangeKind.HeaderLineWidth);
					if (_lineBelowHeader)
						RefreshSurface();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of a splitter element.
		/// </summary>
		[
		C1Description("C1SplitContainer.SplitterWidth", "Specifies the width of a splitter element."),
		C1Category("Layout"),
		DefaultValue(4),
		Localizable(true),
		]
		public int SplitterWidth
		{
			get { return _splitterWidth; }
			set
			{
				// Clamped to 0..DefaultValues.CollapseThreshold. Unlike the color setters, layout
				// runs before the panel notification, and both are skipped while initializing.
				if (value < 0)
					value = 0;
				if (value > DefaultValues.CollapseThreshold)
					value = DefaultValues.CollapseThreshold;
				if (_splitterWidth != value)
				{
					_splitterWidth = value;
					if (!_initializing)
					{
						LayoutSurface();
						NotifyPanelsChanged(ChangeKind.SplitterWidth);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of a fixed dividing line.
		/// </summary>
		[
		C1Description("C1SplitContainer.FixedLineWidth", "Specifies the width of a fixed dividing line."),
		C1Category("Layout"),
		DefaultValue(1),
		Localizable(true),
		]
		public int FixedLineWidth
		{
			get { return _fixedLineWidth; }
			set
			{
				// Clamped to 0..50; layout first, then panels notified, both skipped while
				// initializing.
				if (value < 0)
					value = 0;
				if (value > 50)
					value = 50;
				if (_fixedLineWidth != value)
				{
					_fixedLineWidth = value;
					if (!_initializing)
					{
						LayoutSurface();
						NotifyPanelsChanged(ChangeKind.FixedLineWidth);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the C1SplitterPanel header.
		/// </summary>
		[
		C1Description("C1SplitContainer.HeaderHeight", "Specifies the height of the C1SplitterPanel header."),
		C1Category("Layout"),
		DefaultValue(21),
		Localizable(true),
		]
		public int HeaderHeight
		{
			get { return _headerHeight; }
			set
			{
				// Clamped to 0..DefaultValues.BaseHeaderHeight.
				if (value < 0)
					value = 0;
				if (value > DefaultValues.BaseHeaderHeight)
					value = DefaultValues.BaseHeaderHeight;
				if (_headerHeight != value)
				{
					_headerHeight = value;
					if (!_initializing)
					{
						LayoutSurface();
						NotifyPanelsChanged(ChangeKind.HeaderHeight);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the offset value (in pixels) of the panel caption text.
		/// </summary>
		[
		C1Description("C1SplitContainer.HeaderTextOffset", "Specifies the offset value (in pixels) of the panel caption text."),
		C1Category("Layout"),
		DefaultValue(6),
		Localizable(true),
		]
		public int HeaderTextOffset
		{
			get { return _headerTextOffset; }
			set
			{
				// Uses the same upper bound as HeaderHeight.
				if (value < 0)
					value = 0;
				if (value > DefaultValues.BaseHeaderHeight)
					value = DefaultValues.BaseHeaderHeight;
				if (_headerTextOffset != value)
				{
					_headerTextOffset = value;
					if (!_initializing)
					{
						LayoutSurface();
						NotifyPanelsChanged(ChangeKind.HeaderTextOffset);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the text rendering mode.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Advanced),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public new System.Drawing.Text.TextRenderingHint TextRenderingHint
		{
			// Re-declared only to hide it from the property grid and designer serialization; reads
			// and writes go straight to the base.
			get { return base.TextRenderingHint; }
			set { base.TextRenderingHint = value; }
		}

		protected override Size DefaultSize
		{
			// Size of a newly created container when no other size is given.
			get { return new Size(300, 200); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ShowAboutBox()
		{
			RuntimeLicense.ShowAboutBox(this);
		}

		#endregion

		#region ToolTip

		/// <summary>
		/// Writes the text fields directly instead of using their setters, so nothing is notified.
		/// The tooltip starts with no gradient, a gray border and the control's font, while
		/// _tooltipFontSet stays false.
		/// </summary>
		private void SetDefaultTooltipValues()
		{
			_closeTT = DefaultValues.CloseButtonTip;
			_collapsedTT = DefaultValues.ExpandText;
			_collapsingTT = DefaultValues.MinimizeText;
			ShowToolTips = true;
			C1.Win.C1SuperTooltip.C1SuperTooltipBase tooltip = InnerTooltip;
			tooltip.BackgroundGradient = C1.Win.C1SuperTooltip.BackgroundGradient.None;
			tooltip.BorderColor = Color.Gray;
			tooltip.Font = Font;
		}

		/// <summary>
		/// Specifies a background gradient for the tooltips.
		/// </summary>
		[
		C1Description("C1SplitContainer.ToolTipGradient", "Specifies a background gradient for the tooltips."),
		C1Category("Appearance"),
		DefaultValue(ToolTipGradient.None),
		RefreshProperties(RefreshProperties.Repaint),
		]
		public ToolTipGradient ToolTipGradient
		{
			get { return InnerTooltip.BackgroundGradient; }
			set
			{
				// The tooltip properties below keep their values only in InnerTooltip. Each one
				// compares with the current value, writes it there and notifies panels, without
				// arranging the surface.
				if (ToolTipGradient != value)
				{
					InnerTooltip.BackgroundGradient = value;
					NotifyPanelsChanged(ChangeKind.ToolTipGradient);
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color of tooltips.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public Color ToolTipBackColor
		{
			get { return InnerTooltip.BackColor; }
			set
			{
				// Any color that is not fully opaque, including Color.Empty whose alpha is 0,
				// becomes SystemColors.Info; for example a red with alpha 128 is stored as Info.
				if (value.A < 255)
					value = SystemColors.Info;

				if (ToolTipBackColor != value)
				{
					InnerTooltip.BackColor = value;
					NotifyPanelsChanged(ChangeKind.ToolTipBackColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the foreground color of tooltips.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public Color ToolTipForeColor
		{
			get { return InnerTooltip.ForeColor; }
			set
			{
				if (ToolTipForeColor != value)
				{
					InnerTooltip.ForeColor = value;
					NotifyPanelsChanged(ChangeKind.ToolTipForeColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the font for tooltip content.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public Font ToolTipFont
		{
			// Returns null unless a font was set explicitly, even though the tooltip is then using
			// the control's Font. Assigning null restores that following behavior and clears the
			// flag.
			get { return _tooltipFontSet ? InnerTooltip.Font : null; }
			set
			{
				if (ToolTipFont != value)
				{
					if (value != null)
					{
						InnerTooltip.Font = value;
						_tooltipFontSet = true;
					}
					else
					{
						InnerTooltip.Font = Font;
						_tooltipFontSet = false;
					}
					NotifyPanelsChanged(ChangeKind.ToolTipFont);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show tooltip borders.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public bool ToolTipBorder
		{
			get { return InnerTooltip.Border; }
			set
			{
				if (ToolTipBorder != value)
				{
					InnerTooltip.Border = value;
					NotifyPanelsChanged(ChangeKind.ToolTipBorder);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the border of tooltips.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public Color ToolTipBorderColor
		{
			get { return InnerTooltip.BorderColor; }
			set
			{
				if (ToolTipBorderColor != value)
				{
					InnerTooltip.BorderColor = value;
					NotifyPanelsChanged(ChangeKind.ToolTipBorderColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show tooltip shadow.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public bool ToolTipShadow
		{
			get { return InnerTooltip.Shadow; }
			set
			{
				if (ToolTipShadow != value)
				{
					InnerTooltip.Shadow = value;
					NotifyPanelsChanged(ChangeKind.ToolTipShadow);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the borders of tooltips are rounded.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public bool ToolTipRoundedCorners
		{
			get { return InnerTooltip.RoundedCorners; }
			set 
			{ 
				if (ToolTipRoundedCorners != value)
				{
					InnerTooltip.RoundedCorners = value;
					NotifyPanelsChanged(ChangeKind.ToolTipRoundedCorners);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether tooltips use fading.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced),
		]
		public bool ToolTipUseFading
		{
			get { return InnerTooltip.UseFading; }
			set 
			{
				if (ToolTipUseFading != value)
				{
					InnerTooltip.UseFading = value;
					NotifyPanelsChanged(ChangeKind.ToolTipUseFading);
				}
			}
		}

		#endregion

		#region Browsable(false) and EditorBrowsable(Never) members

		/// <summary>
		/// Gets the collection of controls contained within the C1SplitContainer.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public new ControlCollection Controls
		{
			// Hidden from designer serialization; child panels are written through Panels instead.
			get { return base.Controls; }
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override bool AllowDrop
		{
			// This and the following overrides keep the base getter but ignore every assignment,
			// so the value cannot be changed through this type.
			get { return base.AllowDrop; }
			set {}
		}
		
		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set {}
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override ImageLayout BackgroundImageLayout
		{
			get { return base.BackgroundImageLayout; }
			set {}
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override System.Windows.Forms.BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set {}
		}
		
		/// <summary>
		/// Gets or sets the padding space between the container's edges and the panel contents.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Localizable(false),
		]
		public new Padding Padding
		{
			get { return base.Padding; }
			set {}
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(false),
		]
		public new bool TabStop
		{
			// Always false, whatever was assigned, and the base TabStop is never written through
			// this property.
			get { return false;	}
			set {}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the C1SplitContainer displays scroll bars.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public override ScrollBars ScrollBars
		{
			get { return base.ScrollBars; }
			set {}
		}
		
		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public override Point ScrollPosition
		{
			get { return base.ScrollPosition; }
			set {}
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public override Size ScrollSize
		{
			get { return base.ScrollSize; }
			set 
			{
				// Assignments are passed to the base only after the window handle exists; earlier
				// ones are dropped.
				if (IsHandleCreated)
					base.ScrollSize = value; 
			}
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public override bool ScrollTrack
		{
			get { return base.ScrollTrack; }
			set {}
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		]
		public new event EventHandler TabStopChanged
		{
			// Handlers go into a private field instead of the base Control event, and this event
			// and the ones below keep them the same way.
			add { _tabStopChanged += value; }
			remove { _tabStopChanged -= value; }
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		]
		public new event EventHandler PaddingChanged
		{
			add { _paddingChanged += value; }
			remove { _paddingChanged -= value; }
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		]
		public new event EventHandler BackgroundImageChanged
		{
			add { _backgroundImageChanged += value; }
			remove { _backgroundImageChanged -= value; }
		}

		/// <summary>
		/// <b>Not supported.</b>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		]
		public new event EventHandler BackgroundImageLayoutChanged
		{
			add { _backgroundImageLayoutChanged += value; }
			remove { _backgroundImageLayoutChanged -= value; }
		}

		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public new event ControlEventHandler ControlAdded
		{
			add { _controlAdded += value; }
			remove { _controlAdded -= value; }
		}

		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		]
		public new event ControlEventHandler ControlRemoved
		{
			add { _controlRemoved += value; }
			remove { _controlRemoved -= value; }
		}

		#endregion

		#region Overrides

		protected override void OnBackColorChanged(EventArgs e)
		{
			// A translucent back color turns off the Opaque style so the area behind the control
			// can show through.
			if (BackColor.A < 255)
				SetStyle(ControlStyles.Opaque, false);
			base.OnBackColorChanged(e);
			NotifyPanelsChanged(ChangeKind.ScBackColor);
			RefreshSurface();
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);
			DisposeCloseButtonImages();
			NotifyPanelsChanged(ChangeKind.ScForeColor);
			RefreshSurface();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// The surface learns the new state before the base raises EnabledChanged, so handlers
			// already see the surface updated.
			_surf.Enabled = Enabled;
			base.OnEnabledChanged(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Becoming visible marks the surface dirty so the next layout recomputes.
			if (Visible)
				_surf.SetDirty();
		}

		/// <summary>
		/// Nothing is painted while initializing. After the base paint, the loop looks for a
		/// visible panel with a translucent back color, or with a tiled background image that has
		/// an alpha channel. Finding one returns early; otherwise the native ValidateRect with a
		/// null rectangle validates the whole client area.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (_initializing)
				return;
			base.OnPaint(e);
			foreach (C1SplitterPanel panel in _panels)
			{
				if (panel.Visible)
				{
					if (panel.BackColor.A < 255)
						return;

					Image im = panel.BackgroundImage;
					if (im != null)
						if ((im.Flags & (int)System.Drawing.Imaging.ImageFlags.HasAlpha) != 0 && panel.BackgroundImageLayout == ImageLayout.Tile)
							return;
				}
			}
			NativeMethods.ValidateRect(Handle, IntPtr.Zero);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (!_tooltipFontSet)
				InnerTooltip.Font = base.Font;
			NotifyPanelsChanged(ChangeKind.ScFont);
			RefreshSurface();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A zero or negative width or height is ignored, so the surface's parent never gets an
			// empty size; otherwise the size goes to the parent element before any layout.
			int x = Width, y = Height;
			if (x > 0 && y > 0)
			{
				_surf.Parent.SetSize(x, y);
				if (!_initializing)
					LayoutSurface();
			}
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			// The width and height factors are averaged and scaling is skipped within 0.0001 of 1.
			// For factors (1.5, 1.25), ff is 1.375. Panel sizes and minimums, border width,
			// splitter width and header height are rescaled, and the fields are written directly,
			// bypassing the setters' clamps and notifications.
			float ff = (factor.Width + factor.Height) * 0.5f;
			if (ff < 0.9999f || ff > 1.0001f)
			{
				foreach (C1SplitterPanel panel in _panels)
				{
					panel.Width = ScUtil.Scale(panel.WidthInt, ff);
					panel.Height = ScUtil.Scale(panel.HeightInt, ff);
					panel.MinWidth = ScUtil.Scale(panel.MinWidth, ff);
					panel.MinHeight = ScUtil.Scale(panel.MinHeight, ff);
				}

				_borderWidth = ScUtil.Scale(_borderWidth, ff);
				
				_splitterWidth = ScUtil.Scale(_splitterWidth, ff);

				// The line below the header is kept out of the scaling. With header 21,
				// LineBelowHeader true and HeaderLineWidth 0, hlw falls back to FixedLineWidth 1,
				// so 20 is scaled and 1 added back.
				int hlw = _headerLineWidth;
				if (hlw <= 0)
					hlw = _fixedLineWidth;
				int hh = _headerHeight;
				if (_lineBelowHeader)
					hh -= hlw;
				hh = ScUtil.Scale(hh, ff);
				if (_lineBelowHeader)
					hh += hlw;
				_headerHeight = hh;

				if (!_initializing)
					LayoutSurface();
			}
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			if (!_initializing)
				LayoutSurface();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// A new parent may have a different ambient style, so it is picked up under the same
			// conditions as OnAmbientChangedVisualStyle.
			if (!_initializing && UseParentVisualStyle)
			{
				VisualStyle vs = _visualStyle.GetValue();
				if (vs != VisualStyle.Custom)
					if (DesignerInitialized)
						InnerVisualStyle = vs;
			}
		}

		#endregion

		#region Images

		/// <summary>
		/// Built from DefaultColors.closeButtonImage through ScUtil.Replace2Colors with Silver and
		/// the header fore color, or ForeColor when that is empty. It is cached until
		/// DisposeCloseButtonImages runs after a HeaderForeColor or ForeColor change.
		/// </summary>
		internal Image CloseButtonNormal
		{
			get
			{
				if (_closeBN == null)
				{
					Color c = HeaderForeColor;
					if (c.IsEmpty)
						c = ForeColor;
					_closeBN = ScUtil.Replace2Colors(DefaultColors.closeButtonImage, Color.Silver, c);
				}
				return _closeBN;
			}
		}
		/// <summary>
		/// The hot and pressed images use the same template with fixed color pairs, so no setting
		/// changes them, though DisposeCloseButtonImages drops and rebuilds them as well.
		/// </summary>
		internal Image CloseButtonHot
		{
			get 
			{ 
				if (_closeBH == null)
					_closeBH = ScUtil.Replace2Colors(DefaultColors.closeButtonImage, Color.Pink, Color.Crimson);
				return _closeBH; 
			}
		}
		internal Image CloseButtonPressed
		{
			get 
			{ 
				if (_closeBP == null)
					_closeBP = ScUtil.Replace2Colors(DefaultColors.closeButtonImage, Color.Salmon, Color.White);
				return _closeBP; 
			}
		}

		/// <summary>
		/// Disposes and nulls all three close images so the getters rebuild them on next use.
		/// </summary>
		private void DisposeCloseButtonImages()
		{
			if (_closeBN != null)
			{
				_closeBN.Dispose();
				_closeBN = null;
			}
			if (_closeBH != null)
			{
				_closeBH.Dispose();
				_closeBH = null;
			}
			if (_closeBP != null)
			{
				_closeBP.Dispose();
				_closeBP = null;
			}
		}

		/// <summary>
		/// Template strip for the left and right handles: the large or small vertical image, chosen
		/// by EnlargeCollapsingHandle, passed to Replace2Colors with FixedLineColor and the cue
		/// color, which falls back to FixedLineColor when empty.
		/// </summary>
		private Image VCollapseSet
		{
			get
			{
				if (_vCollapseSet == null)
				{
					Color c = CollapsingCueColor;
					if (c.IsEmpty)
						c = FixedLineColor;
					_vCollapseSet = ScUtil.Replace2Colors(_enlargeCollapsingHandle ? DefaultColors.verticalLargeImage : DefaultColors.verticalSmallImage, FixedLineColor, c);
				}
				return _vCollapseSet;
			}
		}
		/// <summary>
		/// Same as VCollapseSet but for the top and bottom handles, using the horizontal templates.
		/// </summary>
		private Image HCollapseSet
		{
			get 
			{
				if (_hCollapseSet == null)
				{
					Color c = CollapsingCueColor;
					if (c.IsEmpty)
						c = FixedLineColor;
					_hCollapseSet = ScUtil.Replace2Colors(_enlargeCollapsingHandle ? DefaultColors.horizontalLargeImage : DefaultColors.horizontalSmallImage, FixedLineColor, c);
				}
				return _hCollapseSet; 
			}
		}
		/// <summary>
		/// Each directional image is one frame out of four cut from a strip: frame 0 collapsed, 1
		/// expanded, 2 the far side expanded, 3 the far side collapsed. Left and right use
		/// ExtractImageH on the vertical strip.
		/// </summary>
		internal Image LeftCollapsed
		{
			get 
			{ 
				if (_leftC == null)
					_leftC = ScUtil.ExtractImageH(VCollapseSet, 0, 4);
				return _leftC; 
			}
		}
		internal Image LeftExpanded
		{
			get 
			{ 
				if (_leftE == null)
					_leftE = ScUtil.ExtractImageH(VCollapseSet, 1, 4);
				return _leftE; 
			}
		}
		internal Image RightCollapsed
		{
			get 
			{ 
				if (_rightC == null)
					_rightC = ScUtil.ExtractImageH(VCollapseSet, 3, 4);
				return _rightC; 
			}
		}
		internal Image RightExpanded
		{
			get 
			{ 
				if (_rightE == null)
					_rightE = ScUtil.ExtractImageH(VCollapseSet, 2, 4);
				return _rightE; 
			}
		}
		/// <summary>
		/// Top and bottom take the same frame order from the horizontal strip through
		/// ExtractImageV.
		/// </summary>
		internal Image TopCollapsed
		{
			get 
			{ 
				if (_topC == null)
					_topC = ScUtil.ExtractImageV(HCollapseSet, 0, 4);
				return _topC;
			}
		}
		internal Image TopExpanded
		{
			get 
			{ 
				if (_topE == null)
					_topE = ScUtil.ExtractImageV(HCollapseSet, 1, 4);
				return _topE; 
			}
		}
		internal Image BottomCollapsed
		{
			get 
			{ 
				if (_bottomC == null)
					_bottomC = ScUtil.ExtractImageV(HCollapseSet, 3, 4);
				return _bottomC;
			}
		}
		internal Image BottomExpanded
		{
			get 
			{ 
				if (_bottomE == null)
					_bottomE = ScUtil.ExtractImageV(HCollapseSet, 2, 4);
				return _bottomE; 
			}
		}

		/// <summary>
		/// Drops both strips and all eight frames together, so no frame outlives the colors or size
		/// it was cut for; the getters above rebuild each on next use.
		/// </summary>
		private void DisposeCollapsingImages()
		{
			if (_vCollapseSet != null)
			{
				_vCollapseSet.Dispose();
				_vCollapseSet = null;
			}
			if (_hCollapseSet != null)
			{
				_hCollapseSet.Dispose();
				_hCollapseSet = null;
			}
			if (_leftC != null)
			{
				_leftC.Dispose();
				_leftC = null;
			}
			if (_leftE != null)
			{
				_leftE.Dispose();
				_leftE = null;
			}
			if (_rightC != null)
			{
				_rightC.Dispose();
				_rightC = null;
			}
			if (_rightE != null)
			{
				_rightE.Dispose();
				_rightE = null;
			}
			if (_topC != null)
			{
				_topC.Dispose();
				_topC = null;
			}
			if (_topE != null)
			{
				_topE.Dispose();
				_topE = null;
			}
			if (_bottomC != null)
			{
				_bottomC.Dispose();
				_bottomC = null;
			}
			if (_bottomE != null)
			{
				_bottomE.Dispose();
				_bottomE = null;
			}
		}

		#endregion

		#region Theme-related

		// implementation of IC1ThemeControl
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ThemeChanged(object newTheme)
		{
			// A null theme restores defaults with the Office2010Blue style and skips the
			// BeginUpdate/EndUpdate bracket. Otherwise a theme naming a non-Custom visual style
			// gets the default settings plus that style, and a Custom one is read key by key.
			if (newTheme == null)
			{
				SetThemeDefaults(VisualStyle.Office2010Blue);
				return;
			}
			BeginUpdate();
			ControlTheme theme = new ControlTheme(newTheme);
			VisualStyle vs = theme.GetEnum(VISUAL_STYLE_KEY, VisualStyle.Custom);
			if (vs != VisualStyle.Custom)
				SetThemeDefaults(vs);
			else
				SetThemeAuthoredValues(theme);
			EndUpdate();
		}

		/// <summary>
		/// Goes through the public setters, so each notifies panels and may lay out the surface.
		/// VisualStyle is set last so its scheme goes on top of these values, and that assignment
		/// also stops following the parent style.
		/// </summary>
		private void SetThemeDefaults(VisualStyle vs)
		{
			ResetFont();
			ResetSplitterMovingColor();
			SplitterMovingOpacity = 0.5;
			SplitterWidth = 4;
			UseSizingCursor = true;
			EnlargeCollapsingHandle = false;
			HeaderHeight = 21;
			BoldHeaderFont = true;
			HeaderTextOffset = 6;
			LineBelowHeader = true;
			HeaderLineWidth = 0;
			FixedLineWidth = 1;
			ResetBorderColor();

			ToolTipBackColor = SystemColors.Info;
			ToolTipForeColor = SystemColors.InfoText;
			ToolTipFont = null;
			ToolTipBorder = true;
			ToolTipBorderColor = Color.Gray;
			ToolTipShadow = true;
			ToolTipRoundedCorners = false;
			ToolTipUseFading = true;

			VisualStyle = vs;
		}

		private void SetThemeAuthoredValues(ControlTheme theme)
		{
			// The System scheme is applied first as a base, then each key overrides it. A missing
			// color key calls the matching Reset method; a missing number or flag uses a literal
			// default equal to the field initializers.
			InnerVisualStyle = VisualStyle.System;

			Color c;
			
			// common
			c = theme.GetColor(BACK_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				BackColor = c;
			c = theme.GetColor(FORE_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				ForeColor = c;
			string s = FONT_KEY;
			if (theme.Contains(s))
				Font = theme.GetFont(s);
			else
				ResetFont();
			
			// splitter
			c = theme.GetColor(SPLITTER_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				SplitterColor = c;
			else
				ResetSplitterColor();
			c = theme.GetColor(SPLITTER_MOVING_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				SplitterMovingColor = c;
			else
				ResetSplitterMovingColor();
			SplitterMovingOpacity = theme.GetDouble(SPLITTER_MOVNG_OPACITY_KEY, 0.5);
			SplitterWidth = theme.GetInt(SPLITTER_WIDTH_KEY, 4);
			UseSizingCursor = theme.GetBool(USE_SIZING_CURSOR_KEY, true);

			// collapsing area
			c = theme.GetColor(COLLAPSING_AREA_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				CollapsingAreaColor = c;
			else
				ResetCollapsingAreaColor();
			c = theme.GetColor(COLLAPSING_CUE_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				CollapsingCueColor = c;
			else
				ResetCollapsingCueColor();
			EnlargeCollapsingHandle = theme.GetBool(ENLARGE_COLLAPSING_HANDLE, false);

			// panel header
			HeaderHeight = theme.GetInt(HEADER_HEIGHT_KEY, 21);
			BoldHeaderFont = theme.GetBool(BOLD_HEADER_FONT_KEY, true);
			HeaderTextOffset = theme.GetInt(HEADER_TEXT_OFFSET_KEY, 6);
			c = theme.GetColor(HEADER_BACK_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				HeaderBackColor = c;
			else
				ResetHeaderBackColor();
			c = theme.GetColor(HEADER_FORE_COLOR_KEY, Color.Empty);
			if (!c.IsEmpty)
				HeaderForeColor = c;
			else
				ResetHeaderForeColor();
			LineBelowHeader = theme.GetBool(LINE_BELOW_HEADER, true);
			HeaderLineWidth = theme.GetInt(HEADER_LINE_WIDTH, 0);

			this.ToolTipGradient = theme.GetEnum<ToolTipGradient>(TOOLTIP_GRADIENT, ToolTipGradient.None);
			// Only a ColorThemeValue supplies the tooltip background; any other or missing value
			// gives SystemColors.Info, and a translucent one is turned into Info by the setter.
			object bc = theme.GetThemeValue(TOOLTIP_BACK_COLOR);
			ToolTipBackColor = (bc is ColorThemeValue) ? ((ColorThemeValue)bc).GetColor() : SystemColors.Info;
			c = theme.GetColor(TOOLTIP_FORE_COLOR, Color.Empty);
			ToolTipForeColor = (!c.IsEmpty) ? c : SystemColors.InfoText;
			s = TOOLTIP_FONT;
			if (theme.Contains(s))
				ToolTipFont = theme.GetFont(s);
			else
				ToolTipFont = null;
			ToolTipBorder = theme.GetBool(TOOLTIP_HAS_BORDER, true);
			c = theme.GetColor(TOOLTIP_BORDER_COLOR, Color.Empty);
			ToolTipBorderColor = (!c.IsEmpty) ? c : Color.Gray;
			ToolTipShadow = theme.GetBool(TOOLTIP_HAS_SHADOW, true);
			// When the theme has no entry, rounded corners default to true here.
			ToolTipRoundedCorners = theme.GetBool(TOOLTIP_ROUNDED_CORNERS, true);
			ToolTipUseFading = theme.GetBool(TOOLTIP_USES_FADING, true);

			c = theme.GetColor(FIXED_LINE_COLOR, Color.Empty);
			if (!c.IsEmpty)
				FixedLineColor = c;
			else
				ResetFixedLineColor();
			// Fixed line color and width come after the tooltip settings; changing the color drops
			// the collapse images, which are rebuilt with it.
			FixedLineWidth = theme.GetInt(FIXED_LINE_WIDTH, 1);
			c = theme.GetColor(BORDER_COLOR, Color.Empty);
			if (!c.IsEmpty)
				BorderColor = c;
			else
				ResetBorderColor();
		}

		#endregion
	}
}
