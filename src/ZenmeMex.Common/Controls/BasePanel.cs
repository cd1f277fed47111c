using System.Windows.Forms;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Base of the product's panels.
	/// </summary>
	public class BasePanel : Panel
	{
	}
}
