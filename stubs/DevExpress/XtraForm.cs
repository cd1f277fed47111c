// Stand-in for the DevExpress WinForms form DevExpress.XtraEditors.XtraForm: a Form whose
// Appearance colours and font become the form's own.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form
	{
		private AppearanceObject FAppearance = new AppearanceObject();

		public XtraForm()
		{
			this.FAppearance.Changed += new EventHandler(this.Appearance_Changed);
		}

		public AppearanceObject Appearance
		{
			get
			{
				return this.FAppearance;
			}
		}

		private void Appearance_Changed(object sender, EventArgs e)
		{
			this.FAppearance.ApplyTo(this);
		}
	}
}
