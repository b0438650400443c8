namespace C1.Win.C1SplitContainer
{
	/// <summary>
	/// Specifies the visual style of a <see cref="C1SplitContainer"/>.
	/// </summary>
	public enum VisualStyle
	{
		/// <summary>Colors are set one by one; no named scheme is in force.</summary>
		Custom,
		/// <summary>System colors.</summary>
		System,
		/// <summary>Office 2007 black.</summary>
		Office2007Black,
		/// <summary>Office 2007 blue.</summary>
		Office2007Blue,
		/// <summary>Office 2007 silver.</summary>
		Office2007Silver,
		/// <summary>Office 2010 black.</summary>
		Office2010Black,
		/// <summary>Office 2010 blue.</summary>
		Office2010Blue,
		/// <summary>Office 2010 silver.</summary>
		Office2010Silver,
		/// <summary>Windows 7.</summary>
		Windows7,
	}

	/// <summary>
	/// Specifies the side of the container a <see cref="C1SplitterPanel"/> is docked to.
	/// </summary>
	public enum PanelDockStyle
	{
		/// <summary>Docked to the left edge.</summary>
		Left,
		/// <summary>Docked to the right edge.</summary>
		Right,
		/// <summary>Docked to the top edge.</summary>
		Top,
		/// <summary>Docked to the bottom edge.</summary>
		Bottom,
	}

	/// <summary>
	/// Specifies the alignment of the text in a panel header.
	/// </summary>
	public enum PanelTextAlign
	{
		/// <summary>Text is aligned to the left.</summary>
		Left,
		/// <summary>Text is aligned to the right.</summary>
		Right,
		/// <summary>Text is centered.</summary>
		Center,
	}

	/// <summary>
	/// The image set chosen for the screen resolution.
	/// </summary>
	internal enum DpiMode
	{
		Default,
		Dpi120,
		Dpi144,
		Dpi192,
		Dpi240,
		HighDpi,
	}

	/// <summary>
	/// The style slots of <see cref="DefaultColors"/>; they run from 0 without gaps.
	/// </summary>
	internal enum ScStyles
	{
		CollapsingArea,
		CollapsingHandle,
		FixedLine,
		OuterPanel,
		PanelHeader,
		PanelHeaderText,
		PanelHost,
		PanelTextCell,
		CloseButtonCell,
		CloseButton,
		Splitter,
		ViewPanel,
	}

	/// <summary>
	/// Names the container property whose change is passed on to the panels.
	/// </summary>
	internal enum ChangeKind
	{
		VisualStyle,
		UseSizingCursor,
		BorderColor,
		FixedLineColor,
		CloseToolTip,
		CollAreaColor,
		CollCueColor,
		EnlargeCollHandle,
		CollapsedTT,
		CollapsingTT,
		HeaderBackColor,
		HeaderForeColor,
		SplitterColor,
		SplitterMovingColor,
		SplitterMovingOpacity,
		BoldHeaderFont,
		LineBelowHeader,
		HeaderLineWidth,
		SplitterWidth,
		FixedLineWidth,
		HeaderHeight,
		HeaderTextOffset,
		ToolTipGradient,
		ToolTipBackColor,
		ToolTipForeColor,
		ToolTipFont,
		ToolTipBorder,
		ToolTipBorderColor,
		ToolTipShadow,
		ToolTipRoundedCorners,
		ToolTipUseFading,
		ScBackColor,
		ScForeColor,
		ScFont,
	}
}
