// Stand-in for the DevExpress WinForms picture editor DevExpress.XtraEditors.PictureEdit: a
// PictureBox whose Properties.BorderStyle sets its border.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class PictureEdit : PictureBox
	{
		private RepositoryItemPictureEdit FProperties = new RepositoryItemPictureEdit();

		public PictureEdit()
		{
			this.FProperties.Changed += new EventHandler(this.Properties_Changed);
		}

		public RepositoryItemPictureEdit Properties
		{
			get
			{
				return this.FProperties;
			}
		}

		private void Properties_Changed(object sender, EventArgs e)
		{
			// Every BorderStyles value but NoBorder gives the same single line in this stub,
			// unlike DevExpress, which draws Style3D, Flat and the others differently.
			this.BorderStyle = this.FProperties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			this.FProperties.Appearance.ApplyTo(this);
		}
	}
}
