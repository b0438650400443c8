/*
 * Keeps a table of color schemes, one per predefined VisualStyle, built once by the static
 * constructor. ApplyColorScheme finds the entry for a style and copies its nine values onto a
 * C1SplitContainer. It assigns them directly at run time, or through property descriptors in
 * design mode. FindColorScheme goes the other way: it compares the control's nine current values
 * with each entry. It reports the first style that matches in all of them, or VisualStyle.Custom.
 * Entries are created only by the static constructor, and their private properties are used only
 * by these two static methods.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Win = System.Windows.Forms;
using ToolTipGradient = C1.Win.C1SuperTooltip.BackgroundGradient;

namespace C1.Win.C1SplitContainer
{
    /// <summary>
    /// Helper class that contains colors for each Visual Style in C1SplitPanel.
    /// </summary>
    internal class VisualStyleStore
    {
        /// <summary>
        /// Key of the scheme: ApplyColorScheme compares it, and FindColorScheme returns it.
        /// </summary>
        private VisualStyle _vs;

        private Color _backColor;
        private Color _foreColor;
        /// <summary>
        /// The tooltip gradient is kept beside the colors, so it is applied with them and also
        /// takes part in scheme matching.
        /// </summary>
        private ToolTipGradient _toolTipGradient;
        private Color _collapsingAreaColor;
        private Color _collapsingCueColor;
        private Color _splitterColor;
        private Color _fixedLineColor;
        private Color _headerBackColor;
        private Color _headerForeColor;

        /// <summary>
        /// Filled once, in the order the static constructor adds entries; both lookups scan from
        /// the start, so the first matching entry wins.
        /// </summary>
        private static List<VisualStyleStore> _colorScheme;

        internal static void ApplyColorScheme(C1SplitContainer c, VisualStyle vs)
        {
            // A style with no entry, such as Custom, leaves schemeToApply null, and the control
            // keeps its values.
            VisualStyleStore schemeToApply = null;
            foreach (VisualStyleStore cs in _colorScheme)
            {
                // Matched by enum value; each style is added once, so at most one entry can match.
                if (cs.VisualStyle == vs)
                {
                    schemeToApply = cs;
                    break;
                }
            }

            if (schemeToApply != null)
            {
                if (!c.InDesignMode) // we'll do just simple assignment outside design mode for better performance
                {
                    c.BackColor = schemeToApply.BackColor;
                    c.ForeColor = schemeToApply.ForeColor;
                    c.ToolTipGradient = schemeToApply.ToolTipGradient;
                    c.CollapsingAreaColor = schemeToApply.CollapsingAreaColor;
                    c.CollapsingCueColor = schemeToApply.CollapsingCueColor;
                    c.SplitterColor = schemeToApply.SplitterColor;
                    c.FixedLineColor = schemeToApply.FixedLineColor;
                    c.HeaderBackColor = schemeToApply.HeaderBackColor;
                    c.HeaderForeColor = schemeToApply.HeaderForeColor;
                }
                else
                {
                    // In design mode each value goes through its PropertyDescriptor, found by
                    // exact name, so the designer is told about every property change. This lets
                    // it serialize the new values and undo them.
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(c).Find("BackColor", false);
                    pd.SetValue(c, schemeToApply.BackColor);

                    pd = TypeDescriptor.GetProperties(c).Find("ForeColor", false);
                    pd.SetValue(c, schemeToApply.ForeColor);

                    pd = TypeDescriptor.GetProperties(c).Find("ToolTipGradient", false);
                    pd.SetValue(c, schemeToApply.ToolTipGradient);

                    pd = TypeDescriptor.GetProperties(c).Find("CollapsingAreaColor", false);
                    pd.SetValue(c, schemeToApply.CollapsingAreaColor);

                    pd = TypeDescriptor.GetProperties(c).Find("CollapsingCueColor", false);
                    pd.SetValue(c, schemeToApply.CollapsingCueColor);

                    pd = TypeDescriptor.GetProperties(c).Find("SplitterColor", false);
                    pd.SetValue(c, schemeToApply.SplitterColor);

                    pd = TypeDescriptor.GetProperties(c).Find("FixedLineColor", false);
                    pd.SetValue(c, schemeToApply.FixedLineColor);

                    pd = TypeDescriptor.GetProperties(c).Find("HeaderBackColor", false);
                    pd.SetValue(c, schemeToApply.HeaderBackColor);

                    pd = TypeDescriptor.GetProperties(c).Find("HeaderForeColor", false);
                    pd.SetValue(c, schemeToApply.HeaderForeColor);
                }
            }
        }  

        internal static VisualStyle FindColorScheme(C1SplitContainer c)
        {
            // Custom is the answer when no entry matches all nine values.
            VisualStyle vs = VisualStyle.Custom;
            foreach (VisualStyleStore cs in _colorScheme)
            {
                // Color equality compares more than the channels: a named or system color is not
                // equal to a plain color with the same ARGB. This is why the System entry stores
                // plain copies. An Empty entry matches only a control value that is also Empty.
                if ((cs.BackColor == c.BackColor) && 
                    (cs.ForeColor == c.ForeColor) && 
                    (cs.ToolTipGradient == c.ToolTipGradient) &&
                    (cs.CollapsingAreaColor == c.CollapsingAreaColor) &&
                    (cs.CollapsingCueColor == c.CollapsingCueColor) &&
                    (cs.SplitterColor == c.SplitterColor) &&
                    (cs.FixedLineColor == c.FixedLineColor) &&
                    (cs.HeaderBackColor == c.HeaderBackColor) &&
                    (cs.HeaderForeColor == c.HeaderForeColor))
                {
                    vs = cs.VisualStyle;
                    break;
                }
            }

            return vs;
        }

        static VisualStyleStore() 
        {
            // Reading DefaultColors fields below runs that type's static constructor first. That
            // loads its images and also triggers the DPI measurement in ScUtil.
            _colorScheme = new List<VisualStyleStore>();
            VisualStyleStore cs;

            // -------------- clean Windows XP w/o themes available ----------------
            // splitter colored in ThreeDFace, lines in button shadowish color
            // header in tooltip colors - working good on XP
            cs = new VisualStyleStore(VisualStyle.System);

            // System colors are turned into plain ARGB colors when the table is built, so this
            // entry is a snapshot. Later system color changes do not alter it, and FindColorScheme
            // compares against these stored values.
            cs.BackColor = Color.FromArgb(System.Drawing.SystemColors.Control.ToArgb());
            cs.ForeColor = Color.FromArgb(System.Drawing.SystemColors.ControlText.ToArgb());
            cs.ToolTipGradient = ToolTipGradient.None;
            cs.CollapsingAreaColor = DefaultColors.HighlightColor;
            cs.CollapsingCueColor = DefaultColors.DarkBorderColor;
            cs.FixedLineColor = DefaultColors.DefaultBorderColor;
            cs.SplitterColor = DefaultColors.SplitterBorderColor;
            cs.HeaderBackColor = Color.Empty;
            cs.HeaderForeColor = Color.Empty;

            // Eight entries are added in total, one for each style named in this constructor; any
            // other VisualStyle, including Custom, has none.
            _colorScheme.Add(cs);

            // -------------- Office 2007 black ----------------
            cs = new VisualStyleStore(VisualStyle.Office2007Black);

            cs.BackColor = Color.FromArgb(0xff, 0x46, 0x46, 0x46);
            cs.ForeColor = Color.FromArgb(0xff, 0x00, 0x00, 0x00);
            cs.ToolTipGradient = ToolTipGradient.Vista;
            cs.CollapsingAreaColor = Color.DimGray;
            cs.CollapsingCueColor = Color.Empty; // auto -> from header fore color
            cs.FixedLineColor = Color.FromArgb(0xff, 0xc5, 0xc5, 0xc5);
            // In every entry after System, the splitter reuses the fixed line color.
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto
            cs.HeaderForeColor = Color.FromArgb(0xff, 0xff, 0xff, 0xff);

            _colorScheme.Add(cs);

            // -------------- Office 2007 blue ----------------
            cs = new VisualStyleStore(VisualStyle.Office2007Blue);

            cs.BackColor = Color.FromArgb(0xff, 0xa4, 0xc3, 0xeb);
            cs.ForeColor = Color.FromArgb(0xff, 0x15, 0x42, 0x8b);
            cs.ToolTipGradient = ToolTipGradient.Blue;
            cs.CollapsingAreaColor = Color.FromArgb(0xff, 0xdd, 0xe7, 0xee);
            cs.CollapsingCueColor = Color.Empty; // auto -> from header fore color
            cs.FixedLineColor = Color.FromArgb(0xff, 0x77, 0x93, 0xb9);
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto
            cs.HeaderForeColor = Color.Empty; // auto

            _colorScheme.Add(cs);

            // -------------- Office 2007 silver ----------------
            cs = new VisualStyleStore(VisualStyle.Office2007Silver);

            cs.BackColor = Color.FromArgb(0xff, 0xaa, 0xae, 0xb5);
            cs.ForeColor = Color.FromArgb(0xff, 0x4c, 0x53, 0x5c);
            cs.ToolTipGradient = ToolTipGradient.Silver;
            cs.CollapsingAreaColor = Color.FromArgb(0xff, 0x9c, 0xa1, 0xa8);
            cs.CollapsingCueColor = Color.Empty; // auto -> from header fore color
            cs.FixedLineColor = Color.FromArgb(0xff, 0xeb, 0xeb, 0xeb);
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto
            cs.HeaderForeColor = Color.Empty; // auto

            _colorScheme.Add(cs);

            // -------------- Office 2010 black ----------------
            cs = new VisualStyleStore(VisualStyle.Office2010Black);

            cs.BackColor = Color.FromArgb(0xff, 0x8b, 0x8b, 0x8b);
            cs.ForeColor = Color.FromArgb(0xff, 0x00, 0x00, 0x00);
            cs.ToolTipGradient = ToolTipGradient.Vista;
            cs.CollapsingAreaColor = Color.FromArgb(0xff, 0xb4, 0xb4, 0xb4);
            cs.CollapsingCueColor = Color.Empty; // auto -> from header fore color
            cs.FixedLineColor = Color.FromArgb(0xff, 0x52, 0x52, 0x52);
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto -> from header back color
            cs.HeaderForeColor = Color.FromArgb(0xff, 0xe2, 0xe2, 0xe2);

            _colorScheme.Add(cs);

            // -------------- Office 2010 blue ----------------
            cs = new VisualStyleStore(VisualStyle.Office2010Blue);

            cs.BackColor = Color.FromArgb(0xff, 0xcf, 0xdd, 0xee);
            cs.ForeColor = Color.FromArgb(0xff, 0x1e, 0x39, 0x5b);
            cs.ToolTipGradient = ToolTipGradient.Blue;
            cs.CollapsingAreaColor = Color.FromArgb(0xff, 0xf0, 0xf5, 0xfa);
            cs.CollapsingCueColor = Color.Empty; // auto -> from header fore color
            cs.FixedLineColor = Color.FromArgb(0xff, 0x91, 0xa6, 0xc2);
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto
            cs.HeaderForeColor = Color.Empty; // auto

            _colorScheme.Add(cs);

            // -------------- Office 2010 silver ----------------
            cs = new VisualStyleStore(VisualStyle.Office2010Silver);

            cs.BackColor = Color.FromArgb(0xff, 0xe9, 0xed, 0xf1);
            cs.ForeColor = Color.FromArgb(0xff, 0x3b, 0x3b, 0x3b);
            cs.ToolTipGradient = ToolTipGradient.Silver;
            cs.CollapsingAreaColor = Color.FromArgb(0xff, 0xf8, 0xfb, 0xff);
            // Office2010Silver and Windows7 give CollapsingCueColor an explicit color, while the
            // Office2007 entries and the other Office2010 entries leave it Empty.
            cs.CollapsingCueColor = Color.FromArgb(0xff, 0xa0, 0xa4, 0xa8);
            cs.FixedLineColor = Color.FromArgb(0xff, 0xbf, 0xc3, 0xc7);
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto -> from header back color
            cs.HeaderForeColor = Color.Empty; // auto

            _colorScheme.Add(cs);

            // -------------- Windows7 ----------------
            cs = new VisualStyleStore(VisualStyle.Windows7);

            cs.BackColor = Color.FromArgb(0xff, 0xc5, 0xcf, 0xdf);
            cs.ForeColor = Color.FromArgb(0xff, 0x1e, 0x39, 0x5b);
            cs.ToolTipGradient = ToolTipGradient.None;
            cs.CollapsingAreaColor = Color.FromArgb(0xff, 0xe1, 0xe8, 0xed);
            cs.CollapsingCueColor = Color.FromArgb(0xff, 0x77, 0x88, 0x99);
            cs.FixedLineColor = Color.FromArgb(0xff, 0x8a, 0x9c, 0xb8);
            cs.SplitterColor = cs.FixedLineColor;
            cs.HeaderBackColor = Color.Empty; // auto
            cs.HeaderForeColor = Color.Empty; // auto

            _colorScheme.Add(cs);
        }

        /// <summary>
        /// Private, so the only instances are the ones the static constructor puts in the table.
        /// </summary>
        private VisualStyleStore(VisualStyle vs)
        {
            _vs = vs;
        }

        /// <summary>
        /// Unlike the color properties below, it has no setter; it is fixed by the constructor.
        /// </summary>
        private VisualStyle VisualStyle
        {
            get { return _vs; }
        }

        /// <summary>
        /// Gets JUST CONTROL's background color in the color scheme.
        /// </summary>
        private Color BackColor
        {
            // Both assigned to and compared with the control's BackColor; each property below
            // pairs the same way with the control property of the same name.
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// Gets JUST CONTROL's foreground color in the color scheme.
        /// </summary>
        private Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        /// <summary>
        /// Gets tooltip gradient color in the color scheme.
        /// </summary>
        private ToolTipGradient ToolTipGradient
        {
            get { return _toolTipGradient; }
            set { _toolTipGradient = value; }
        }
        
        /// <summary>
        /// Gets collapsing area color in the color scheme.
        /// </summary>
        private Color CollapsingAreaColor
        {
            get { return _collapsingAreaColor; }
            set { _collapsingAreaColor = value; }
        }

        /// <summary>
        /// Gets collapsing cue color in the color scheme.
        /// </summary>
        private Color CollapsingCueColor
        {
            get { return _collapsingCueColor; }
            set { _collapsingCueColor = value; }
        }

        /// <summary>
        /// Gets splitter color in the color scheme.
        /// </summary>
        private Color SplitterColor
        {
            get { return _splitterColor; }
            set { _splitterColor = value; }
        }

        /// <summary>
        /// Gets fixed line color in the color scheme.
        /// </summary>
        private Color FixedLineColor
        {
            get { return _fixedLineColor; }
            set { _fixedLineColor = value; }
        }

        /// <summary>
        /// Gets header back color in the color scheme.
        /// </summary>
        private Color HeaderBackColor
        {
            get { return _headerBackColor; }
            set { _headerBackColor = value; }
        }

        /// <summary>
        /// Gets header fore color in the color scheme.
        /// </summary>
        private Color HeaderForeColor
        {
            get { return _headerForeColor; }
            set { _headerForeColor = value; }
        }
    }
}
