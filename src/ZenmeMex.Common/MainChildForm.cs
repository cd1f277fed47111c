using System.Windows.Forms;

namespace ZenmeMex.Common
{
	/// <summary>
	/// The host application's main window, which it sets at start; null when there is none.
	/// </summary>
	public static class MainChildForm
	{
		public static Form Form { get; set; }
	}
}
