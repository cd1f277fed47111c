using DevExpress.XtraEditors;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Base of the product's dialogs.
	/// </summary>
	public class BaseXtraForm : XtraForm
	{
	}
}
