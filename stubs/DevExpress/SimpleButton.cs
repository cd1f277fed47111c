// Stand-in for the DevExpress WinForms button DevExpress.XtraEditors.SimpleButton: a plain Button.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class SimpleButton : Button
	{
	}
}
