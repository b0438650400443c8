namespace C1.Win.C1SplitContainer
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using C1.Framework;

	// Lets an element of the header hand the header its tooltip text.
	internal interface ThemeReader
	{
		bool UseHeaderTooltip { get; }
		void SetToolTipText(string text);
	}

	// Element that draws the header text with its style. When the text is cut off, the header
	// shows it whole as its tooltip.
	internal class PanelHeaderTextElement : Element
	{
		private ThemeReader _header;
		private string _text = string.Empty;

		internal PanelHeaderTextElement(PanelHeaderContentPanel header)
		{
			this._header = header;
		}

		internal string Text
		{
			get { return this._text; }
			set { this._text = value; }
		}

		private Font GetFont(Style style)
		{
			if (style.Font != null)
				return style.Font;
			Control host = HostControl;
			return host != null ? host.Font : Control.DefaultFont;
		}

		protected override Size MeasureContent()
		{
			return new Size(0, GetFont(RenderStyle).Height);
		}

		public override void RenderContent(Graphics g, Rectangle r)
		{
			Style s = RenderStyle;
			Font font = GetFont(s);
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = ToStringAlignment(s.HorizontalAlignment);
				format.LineAlignment = ToStringAlignment(s.VerticalAlignment);
				format.HotkeyPrefix = s.HotkeyPrefix;
				format.Trimming = StringTrimming.EllipsisCharacter;
				if (!s.WordWrap)
					format.FormatFlags |= StringFormatFlags.NoWrap;

				if (s.ForeBrush != null)
				{
					g.DrawString(this._text, font, s.ForeBrush, r, format);
				}
				else
				{
					using (Brush brush = new SolidBrush(s.ForeColor))
						g.DrawString(this._text, font, brush, r, format);
				}
			}
			if (this._header.UseHeaderTooltip)
			{
				bool cut = g.MeasureString(this._text, font).Width > r.Width;
				this._header.SetToolTipText(cut ? this._text : string.Empty);
			}
		}

		private static StringAlignment ToStringAlignment(Alignment alignment)
		{
			switch (alignment)
			{
				case Alignment.Center:
					return StringAlignment.Center;
				case Alignment.Far:
					return StringAlignment.Far;
				default:
					return StringAlignment.Near;
			}
		}
	}

	// Semi-opaque window of the splitter colour shown over a splitter while it is dragged with
	// ResizeWhileDragging off. It is a top-level window, so its Bounds are screen coordinates.
	internal class PaneSplitter : Form
	{
		private Control _parent;

		internal PaneSplitter(Color color, double opacity)
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackColor = color;
			Opacity = opacity;
		}

		// The container the feedback belongs to; the window stays above the container's form.
		internal new Control Parent
		{
			get { return this._parent; }
			set
			{
				this._parent = value;
				Owner = value != null ? value.FindForm() : null;
			}
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}
	}
}
