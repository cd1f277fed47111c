using System;
using System.Drawing;
using System.Windows.Forms;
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
				this.UpdateUnderLine();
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
			this.UpdateUnderLine();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.UpdateUnderLine();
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

		private void UpdateUnderLine()
		{
			if (this.ContainsFocus && !this.FShowUnderLineWhenEdit)
			{
				this.LinkBehavior = LinkBehavior.NeverUnderline;
			}
			else
			{
				this.LinkBehavior = LinkBehavior.SystemDefault;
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
