// Stand-in for the DevExpress WinForms label DevExpress.XtraEditors.LabelControl: a Label that
// sizes itself to its text and takes its Appearance colours and font.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public class LabelControl : Label
	{
		private AppearanceObject FAppearance = new AppearanceObject();

		public LabelControl()
		{
			this.AutoSize = true;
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
