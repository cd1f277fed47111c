using System.Windows.Forms;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Base of the product's table layouts.
	/// </summary>
	public class BaseTableLayoutPanel : TableLayoutPanel
	{
	}
}
