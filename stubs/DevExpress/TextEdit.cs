// Stand-in for the DevExpress WinForms text editor DevExpress.XtraEditors.TextEdit: a TextBox
// whose EditValue is its text (EditValueChanged follows every change of Text) and whose
// Properties (border, password character, appearance) reach the box.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class TextEdit : TextBox
	{
		private RepositoryItemTextEdit FProperties = new RepositoryItemTextEdit();

		public event EventHandler EditValueChanged;

		public TextEdit()
		{
			this.FProperties.Changed += new EventHandler(this.Properties_Changed);
		}

		public RepositoryItemTextEdit Properties
		{
			get
			{
				return this.FProperties;
			}
		}

		public object EditValue
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value == null ? string.Empty : value.ToString();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.EditValueChanged != null)
			{
				this.EditValueChanged(this, EventArgs.Empty);
			}
		}

		private void Properties_Changed(object sender, EventArgs e)
		{
			this.BorderStyle = this.FProperties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
			this.PasswordChar = this.FProperties.PasswordChar;
			this.FProperties.Appearance.ApplyTo(this);
		}
	}
}
