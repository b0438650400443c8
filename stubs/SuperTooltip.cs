// Stand-in for the C1SuperTooltip library (namespace C1.Win.C1SuperTooltip), which
// cannot be had here. Written only from what the split container and the XView stand-in use: a
// Windows Forms ToolTip that draws its own popup with a plain or gradient background, the
// tooltip's colours and font, and an optional one-pixel border.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
	/// <summary>
	/// Background gradients a tooltip can be painted with.
	/// </summary>
	public enum BackgroundGradient
	{
		/// <summary>A plain background in the tooltip's BackColor.</summary>
		None,
		/// <summary>A white to light blue vertical gradient.</summary>
		Blue,
		/// <summary>A white to light silver vertical gradient.</summary>
		Silver,
		/// <summary>A white to pale grey-blue vertical gradient.</summary>
		Vista
	}

	/// <summary>
	/// A tooltip that draws its own text, background and border. Showing, hiding and timing are
	/// those of <see cref="ToolTip"/>.
	/// </summary>
	public class C1SuperTooltipBase : ToolTip
	{
		private const int PadX = 4;
		private const int PadY = 2;
		private const TextFormatFlags TextFlags = TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix;

		private BackgroundGradient _gradient = BackgroundGradient.None;
		private Font _font = Control.DefaultFont;
		private bool _border = true;
		private Color _borderColor = Color.Gray;
		private bool _shadow = true;
		private bool _roundedCorners;

		/// <summary>
		/// Initializes a new tooltip that draws itself.
		/// </summary>
		public C1SuperTooltipBase()
		{
			OwnerDraw = true;
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
			Popup += OnPopupSize;
			Draw += OnDrawTip;
		}

		/// <summary>
		/// Gets or sets the background gradient; None paints the plain BackColor.
		/// </summary>
		public BackgroundGradient BackgroundGradient
		{
			get { return _gradient; }
			set { _gradient = value; }
		}

		/// <summary>
		/// Gets or sets the font of the tooltip text; null restores the default control font.
		/// </summary>
		public Font Font
		{
			get { return _font; }
			set { _font = value ?? Control.DefaultFont; }
		}

		/// <summary>
		/// Gets or sets whether a one-pixel border is drawn around the tooltip.
		/// </summary>
		public bool Border
		{
			get { return _border; }
			set { _border = value; }
		}

		/// <summary>
		/// Gets or sets the colour of the border.
		/// </summary>
		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; }
		}

		/// <summary>
		/// Gets or sets whether the tooltip has a shadow. Kept only; no shadow is drawn.
		/// </summary>
		public bool Shadow
		{
			get { return _shadow; }
			set { _shadow = value; }
		}

		/// <summary>
		/// Gets or sets whether the tooltip has rounded corners. Kept only; the popup stays square.
		/// </summary>
		public bool RoundedCorners
		{
			get { return _roundedCorners; }
			set { _roundedCorners = value; }
		}

		/// <summary>
		/// Sets the tooltip text of a control; null or empty text removes it. Setting the text the
		/// control already has does nothing, so a tooltip on screen is left as it is.
		/// </summary>
		public new void SetToolTip(Control control, string caption)
		{
			if (string.IsNullOrEmpty(caption))
				caption = null;
			if (control != null)
			{
				string current = GetToolTip(control);
				if (current == (caption ?? string.Empty))
					return;
				// Dropping the old text first makes a changed text pop up afresh, sized by the Popup
				// event; Mono would otherwise redraw it in place at a size measured for its own font.
				if (current.Length > 0 && caption != null)
					base.SetToolTip(control, null);
			}
			base.SetToolTip(control, caption);
		}

		private void OnPopupSize(object sender, PopupEventArgs e)
		{
			string text = e.AssociatedControl != null ? GetToolTip(e.AssociatedControl) : null;
			if (string.IsNullOrEmpty(text))
				return;
			Size size = TextRenderer.MeasureText(text, _font, Size.Empty, TextFlags);
			e.ToolTipSize = new Size(size.Width + 2 * PadX, size.Height + 2 * PadY);
		}

		private void OnDrawTip(object sender, DrawToolTipEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;
			if (r.Width <= 0 || r.Height <= 0)
				return;

			Color top, bottom;
			if (GetGradientColors(_gradient, out top, out bottom))
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(r, top, bottom, LinearGradientMode.Vertical))
					g.FillRectangle(brush, r);
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(BackColor))
					g.FillRectangle(brush, r);
			}

			Rectangle textRect = new Rectangle(r.X + PadX, r.Y + PadY, r.Width - 2 * PadX, r.Height - 2 * PadY);
			TextRenderer.DrawText(g, e.ToolTipText, _font, textRect, ForeColor, TextFlags);

			if (_border)
			{
				using (Pen pen = new Pen(_borderColor))
					g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
		}

		private static bool GetGradientColors(BackgroundGradient gradient, out Color top, out Color bottom)
		{
			top = Color.White;
			switch (gradient)
			{
				case BackgroundGradient.Blue:
					bottom = Color.FromArgb(196, 215, 242);
					return true;
				case BackgroundGradient.Silver:
					bottom = Color.FromArgb(214, 216, 224);
					return true;
				case BackgroundGradient.Vista:
					bottom = Color.FromArgb(228, 229, 240);
					return true;
				default:
					bottom = Color.Empty;
					return false;
			}
		}
	}
}
