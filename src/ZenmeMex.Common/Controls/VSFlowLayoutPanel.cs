using System.Windows.Forms;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Base of the product's flow layouts.
	/// </summary>
	public class VSFlowLayoutPanel : FlowLayoutPanel
	{
	}
}
