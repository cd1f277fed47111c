using DevExpress.XtraGrid;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Base of the product's grids.
	/// </summary>
	public class DevExpressGridControl : GridControl
	{
	}
}
