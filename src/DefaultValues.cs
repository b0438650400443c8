/*
 * Holds the fixed layout numbers, percent bounds and localized strings of the split container,
 * plus three sizes pre-scaled once for the screen DPI through ScUtil.
 */
using C1.Win.C1SplitContainer.Localization.Strings;

namespace C1.Win.C1SplitContainer
{
    static class DefaultValues
    {
        /// <summary>
        /// Split positions are percentages between MinPercent and MaxPercent; 50 puts the splitter
        /// in the middle, which HalfRatio expresses as a fraction.
        /// </summary>
        internal const double DefaultSplitPercent = 50;
        internal const double MinPercent = (double)0;
        internal const double MaxPercent = (double)100;
        internal const double HalfRatio = (double).5;

        internal const int CollapseButtonSize = 11;
        internal const int SplitterGripSize = 7;
        /// <summary>
        /// Indexes of the first and second panel.
        /// </summary>
        internal const int FirstIndex = 0;
        internal const int SecondIndex = 1;
        internal const int DefaultOffset = 0;
        /// <summary>
        /// These sizes are in pixels at 96 DPI; only the three Scaled fields below are adjusted for
        /// the screen.
        /// </summary>
        internal const int MinPanelSize = 40;
        internal const int BaseHeaderHeight = 100;
        internal const int MaxPanelSize = 200;
        internal const int TextCellPadding = 21;
        internal const int ShadowOffset = 6;
        internal const int BorderWidth = 4;
        internal const int CollapseThreshold = 50;
        internal const int HeaderHeight = 20;

        /// <summary>
        /// Copied from MiscStrings once, when this class is first used.
        /// </summary>
        internal static readonly string CloseButtonTip = MiscStrings.CloseButtonToolTip;
        internal static readonly string ExpandText = MiscStrings.Expand;
        internal static readonly string MinimizeText = MiscStrings.Minimize;

        /// <summary>
        /// ScUtil.Scale rounds with a .499 bias, so at ScaleFactor 1.25 a height of 20 gives 25 and
        /// 100 gives 125. A threshold of 50 gives 62, because 62.5 + .499 truncates to 62.
        /// </summary>
        internal static readonly int ScaledHeaderHeight = ScUtil.Scale(HeaderHeight);
        internal static readonly int ScaledBaseHeight = ScUtil.Scale(BaseHeaderHeight);
        internal static readonly int ScaledCollapseThreshold = ScUtil.Scale(CollapseThreshold);

    }
}
