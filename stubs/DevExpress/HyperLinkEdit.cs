// Stand-in for the DevExpress WinForms hyperlink editor DevExpress.XtraEditors.HyperLinkEdit: a
// LinkLabel showing its Text as a link, raising OpenLink when clicked (or Space/Enter pressed).
// Nothing is opened by the stand-in itself.
using System;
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
