/*
 * Builds the default theme for the split container. The static constructor sets shared opaque
 * border, highlight and text colors. It then loads the embedded PNG images that match the DpiMode
 * chosen by ScUtil, and creates the single Instance last. The instance constructor creates one
 * Style per ScStyles member and adds Disabled, Hot and Pressed variants for a few parts. The
 * styles live in an array that GetStyle and SetStyle index by enum value. VisualStyleStore reads
 * the static colors when it builds its System scheme.
 */
using System;
using C1.Framework;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Reflection;
using C1.Win.C1SplitContainer.Localization.Strings;

namespace C1.Win.C1SplitContainer
{
    /// <summary>
    /// Helper class that stores Theme Style resources for all parts of C1SplitContainer.
    /// </summary>
    [DefaultMember("Item")]
    internal class DefaultColors : Theme
    {

        // static theme images
        internal static readonly DefaultColors Instance;

        /// <summary>
        /// Each image field stays null when no embedded resource name ends with the suffix expected
        /// for the current DPI mode.
        /// </summary>
        internal static readonly Image closeButtonImage;

        /// <summary>
        /// Large and small collapse images, one pair per orientation, loaded by the same suffix
        /// match as the close button image.
        /// </summary>
        internal static readonly Image horizontalLargeImage;
        internal static readonly Image horizontalSmallImage;

        internal static readonly Image verticalLargeImage;
        internal static readonly Image verticalSmallImage;

        /// <summary>
        /// DefaultBorderColor and SplitterBorderColor hold the same ARGB value, so the System
        /// scheme's fixed line and splitter get the same color.
        /// </summary>
        internal static readonly Color DefaultBorderColor;
        internal static readonly Color HighlightColor;
        internal static readonly Color DarkBorderColor;
        internal static readonly Color SplitterBorderColor;
        internal static readonly Color TextColor;

        // collection of styles passed to base Theme class
        private Style[] _themeStyles;

        // explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static DefaultColors()
        {
            DefaultBorderColor = Color.FromArgb(0xff, 0xa0, 0xa0, 0xb4);
            HighlightColor = Color.FromArgb(0xff, 0xf8, 0xf8, 0xff);
            DarkBorderColor = Color.FromArgb(0xff, 0x85, 0x85, 0x96);
            SplitterBorderColor = Color.FromArgb(0xff, 0xa0, 0xa0, 0xb4);
            TextColor = Color.FromArgb(0xff, 0, 0, 0);

            // Resource names are matched by their ending below, so whatever prefix precedes the
            // file name in the manifest does not matter.
            Assembly a = Assembly.GetExecutingAssembly();
            string[] resnames = a.GetManifestResourceNames();

            // The DpiMode member name becomes part of each file name; under DpiMode.Dpi120 the
            // close button is looked up as a resource ending in ".CloseBtnDpi120.png". Touching
            // ScUtil here runs its static constructor first, which measures the screen DPI.
            string ext = ScUtil.DpiMode.ToString();

            string sCB = @".CloseBtn" + ext + ".png";
            string sHL = @".HCLarge" + ext + ".png";
            string sHS = @".HCSmall" + ext + ".png";
            string sVL = @".VCLarge" + ext + ".png";
            string sVS = @".VCSmall" + ext + ".png";
            
            // Each name is tested against the five suffixes in turn; if several resources end with
            // the same suffix, the last one in the array wins, because every match overwrites the
            // field.
            for (int i = 0; i < resnames.Length; i++)
            {
                string st = resnames[i];
                if (st.EndsWith(sCB))
                {
                    // The Bitmap is built from the resource stream and kept in a static field for
                    // as long as the type is loaded.
                    closeButtonImage = new Bitmap(a.GetManifestResourceStream(st));
                }
                else if (st.EndsWith(sHL))
                {
                    horizontalLargeImage = new Bitmap(a.GetManifestResourceStream(st));
                }
                else if (st.EndsWith(sHS))
                {
                    horizontalSmallImage = new Bitmap(a.GetManifestResourceStream(st));
                }                
                else if (st.EndsWith(sVL))
                {
                    verticalLargeImage = new Bitmap(a.GetManifestResourceStream(st));
                }
                else if (st.EndsWith(sVS))
                {
                    verticalSmallImage = new Bitmap(a.GetManifestResourceStream(st));
                }                              
            }

            // Creating Instance inside the static constructor makes it ready as soon as any static
            // member of the class is first touched.
            Instance = new DefaultColors();
        }

        // ctor - fills the styles
        public DefaultColors()
        {
            // define style for each part of panel
            // first get base colors for disabled styles:
            Brush disabledColor = new SolidBrush(Color.FromArgb(0xff, 122, 134, 153));
            // The slate text brush and this grey brush are used only by the Disabled variants set
            // further down.
            Brush greyBrush = new SolidBrush(Color.FromArgb(0xff, 193, 193, 193));

            // The array length is the number of ScStyles names, and SetStyle indexes it by the
            // enum's integer value, so ScStyles members are expected to run from 0 to count minus
            // 1. Any member without a SetStyle call below keeps a null entry.
            _themeStyles = new Style[Enum.GetNames(typeof(ScStyles)).Length];

            // ScStyles.CollapsingArea
            Style sCollapsingArea = new Style();
            sCollapsingArea.HorizontalAlignment = Alignment.Near;
            sCollapsingArea.VerticalAlignment = Alignment.Near;
            SetStyle(ScStyles.CollapsingArea, sCollapsingArea);

            // ScStyles.CollapsingHandle
            Style sCollapsingHandle = new Style();
            sCollapsingHandle.BackImageScaling = ImageScaling.None; // always scaled outside
            sCollapsingHandle.Cursor = System.Windows.Forms.Cursors.Hand;
            SetStyle(ScStyles.CollapsingHandle, sCollapsingHandle);

            // ScStyles.FixedLine
            Style sFixedLine = new Style();
            SetStyle(ScStyles.FixedLine, sFixedLine);

            // ScStyles.OuterPanel
            Style sOuterPanel = new Style();
            SetStyle(ScStyles.OuterPanel, sOuterPanel);

            // ScStyles.PanelHeader
            Style sPanelHeader = new Style();
            sPanelHeader.VerticalAlignment = Alignment.Center;
            sPanelHeader.HorizontalAlignment = Alignment.Stretch;
            SetStyle(ScStyles.PanelHeader, sPanelHeader);

            // ScStyles.PanelHeaderText
            Style sPanelHeaderText = new Style();
            sPanelHeaderText.HotkeyPrefix = HotkeyPrefix.None;
            sPanelHeaderText.WordWrap = false;
            SetStyle(ScStyles.PanelHeaderText, sPanelHeaderText);

            // The Disabled variant is attached after SetStyle. The array holds the same object, so
            // the stored style gets it too. It is built from a Clone of the style as configured
            // above, and only its brush is then changed.
            sPanelHeaderText.Disabled = sPanelHeaderText.Clone();
            sPanelHeaderText.Disabled.ForeBrush = disabledColor;

            // ScStyles.PanelHost
            Style sPanelHost = new Style();
            SetStyle(ScStyles.PanelHost, sPanelHost);

            // ScStyles.PanelTextCell
            Style sPanelTextCell = new Style();
            sPanelTextCell.VerticalAlignment = Alignment.Near;
            sPanelTextCell.HorizontalAlignment = Alignment.Stretch;
            SetStyle(ScStyles.PanelTextCell, sPanelTextCell);

            // ScStyles.CloseButtonCell
            Style sCloseButtonCell = new Style();
            sCloseButtonCell.VerticalAlignment = Alignment.Near;
            SetStyle(ScStyles.CloseButtonCell, sCloseButtonCell);

            // ScStyles.CloseButton
            Style sCloseButton = new Style();
            sCloseButton.BackImageScaling = ImageScaling.None;
            sCloseButton.BackImageAlignment = ImageAlignment.Center;
            SetStyle(ScStyles.CloseButton, sCloseButton);

            // Hot and Pressed are Clones of the close button style with no changes of their own
            // here.
            sCloseButton.Hot = sCloseButton.Clone();
            sCloseButton.Pressed = sCloseButton.Clone();

            // ScStyles.Splitter
            Style sSplitter = new Style();
            SetStyle(ScStyles.Splitter, sSplitter);

            // A disabled splitter is painted with the grey brush created at the top of the
            // constructor.
            sSplitter.Disabled = sSplitter.Clone();
            sSplitter.Disabled.BackBrush = greyBrush;

            // ScStyles.ViewPanel
            Style sViewPanel = new Style();
            sViewPanel.HorizontalAlignment = Alignment.Stretch;
            sViewPanel.VerticalAlignment = Alignment.Stretch;
            SetStyle(ScStyles.ViewPanel, sViewPanel);
        }

        // helper methods to access styles easily
        internal Style GetStyle(ScStyles style)
        {
            // There is no range check: an out-of-range value throws IndexOutOfRangeException, and
            // a slot never set returns null.
            return _themeStyles[(int) style];
        }

        internal void SetStyle(ScStyles style, Style value)
        {
            _themeStyles[(int)style] = value;
        }

        // theme name
        protected override string GetThemeName()
        {
            // Constant name handed to the base Theme.
            return "C1SplitContainer";
        }
    }
}
