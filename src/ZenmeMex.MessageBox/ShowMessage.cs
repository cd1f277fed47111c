/*
 * Wraps the Windows Forms message box: a question box that shows an optional detail after a blank
 * line, and an error box captioned with the product name.
 */
using System.Windows.Forms;

namespace ZenmeMex.MessageBox
{
	public static class ShowMessage
	{
		public static DialogResult Question(string aContent, string aCaption, string aDetail, MessageBoxButtons aButtons)
		{
			string text = string.IsNullOrEmpty(aDetail) ? aContent : aContent + "\n\n" + aDetail;
			return System.Windows.Forms.MessageBox.Show(text, aCaption, aButtons, MessageBoxIcon.Question);
		}

		public static DialogResult Error(string aMessage, MessageBoxButtons aButtons)
		{
			return System.Windows.Forms.MessageBox.Show(aMessage, Application.ProductName, aButtons, MessageBoxIcon.Error);
		}
	}
}
