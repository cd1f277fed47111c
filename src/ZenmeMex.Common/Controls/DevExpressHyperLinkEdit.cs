using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace ZenmeMex.Common
{
	/// <summary>
	/// The product's hyperlink editor: it can keep the link from being underlined while it has
	/// the focus, and can take its parent's back colour in place of a transparent one.
	/// </summary>
	public class DevExpressHyperLinkEdit : HyperLinkEdit
	{
		private bool FShowUnderLineWhenEdit = true;
		private bool FUseParentColorIfTransparent;

		/// <summary>
		/// False shows the link without an underline while it has the focus.
		/// </summary>
		public bool ShowUnderLineWhenEdit
		{
			get
			{
				return this.FShowUnderLineWhenEdit;
			}
			set
			{
				this.FShowUnderLineWhenEdit = value;
				this.UpdateUnderLine(this.ContainsFocus);
			}
		}

		/// <summary>
		/// True paints the link with its parent's back colour while its own is transparent.
		/// </summary>
		public bool UseParentColorIfTransparent
		{
			get
			{
				return this.FUseParentColorIfTransparent;
			}
			set
			{
				this.FUseParentColorIfTransparent = value;
				this.UpdateBackColor();
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.UpdateUnderLine(true);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.UpdateUnderLine(false);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			this.UpdateBackColor();
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			this.UpdateBackColor();
		}

		/// <summary>
		/// The editor underlines its text when its font is underlined, so the underline is switched
		/// in the appearance's font (or the control's, while the appearance sets none).
		/// </summary>
		private void UpdateUnderLine(bool aFocused)
		{
			Font font = this.Properties.Appearance.Font ?? this.Font;
			bool underline = this.FShowUnderLineWhenEdit || !aFocused;
			if (font.Underline != underline)
			{
				this.Properties.Appearance.Font = new Font(font, font.Style ^ FontStyle.Underline);
			}
		}

		private void UpdateBackColor()
		{
			Color appearanceBackColor = this.Properties.Appearance.BackColor;
			bool transparent = appearanceBackColor.IsEmpty || appearanceBackColor.A == 0;
			if (this.FUseParentColorIfTransparent && transparent && this.Parent != null)
			{
				this.BackColor = this.Parent.BackColor;
			}
		}
	}
}
