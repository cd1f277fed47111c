// Stand-in for the DevExpress WinForms hyperlink editor DevExpress.XtraEditors.HyperLinkEdit: a
// LinkLabel showing its Text as a link, underlined when its font is, raising OpenLink when clicked
// (or Space/Enter pressed).
// Nothing is opened by the stand-in itself.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class HyperLinkEdit : LinkLabel
	{
		private RepositoryItemHyperLinkEdit FProperties = new RepositoryItemHyperLinkEdit();
		private bool FShowToolTips = true;

		public event OpenLinkEventHandler OpenLink;

		public HyperLinkEdit()
		{
			this.AutoSize = true;
			this.LinkBehavior = LinkBehavior.NeverUnderline;
			this.FProperties.Changed += new EventHandler(this.Properties_Changed);
		}

		public RepositoryItemHyperLinkEdit Properties
		{
			get
			{
				return this.FProperties;
			}
		}

		public bool ShowToolTips
		{
			get
			{
				return this.FShowToolTips;
			}
			set
			{
				this.FShowToolTips = value;
			}
		}

		/// <summary>
		/// Mono's text drawing leaves out a font's underline, so the underline is drawn under the text here.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.Font.Underline)
			{
				int width = TextRenderer.MeasureText(this.Text, this.Font).Width;
				int y = this.Padding.Top + this.Font.Height - 2;
				using (Pen pen = new Pen(this.LinkColor))
				{
					e.Graphics.DrawLine(pen, this.Padding.Left, y, this.Padding.Left + width, y);
				}
			}
		}

		protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			base.OnLinkClicked(e);
			if (this.OpenLink != null)
			{
				this.OpenLink(this, new OpenLinkEventArgs(this.Text));
			}
		}

		private void Properties_Changed(object sender, EventArgs e)
		{
			this.FProperties.Appearance.ApplyTo(this);
		}
	}
}
