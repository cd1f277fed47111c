// Stand-in for the DevExpress.XtraEditors.Controls types of the DevExpress WinForms editors
// (BorderStyles, OpenLinkEventHandler, OpenLinkEventArgs).
using System;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles
	{
		Default,
		NoBorder,
		Simple
	}

	public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

	public class OpenLinkEventArgs : EventArgs
	{
		private object FEditValue;

		public OpenLinkEventArgs(object aEditValue)
		{
			this.FEditValue = aEditValue;
		}

		/// <summary>
		/// The link the editor shows.
		/// </summary>
		public object EditValue
		{
			get
			{
				return this.FEditValue;
			}
		}
	}
}
