using DevExpress.XtraEditors;

namespace ZenmeMex.Common.DevExpressCtrls
{
	/// <summary>
	/// Base of the product's buttons.
	/// </summary>
	public class DevExpressSimpleButton : SimpleButton
	{
	}
}
