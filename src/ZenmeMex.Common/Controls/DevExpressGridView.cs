using DevExpress.XtraGrid.Views.Grid;

namespace ZenmeMex.Common
{
	/// <summary>
	/// Base of the product's grid views.
	/// </summary>
	public class DevExpressGridView : GridView
	{
		private bool FMustHasRowSelected = true;

		/// <summary>
		/// Whether the view must always keep a row selected.
		/// </summary>
		public bool MustHasRowSelected
		{
			get
			{
				return this.FMustHasRowSelected;
			}
			set
			{
				this.FMustHasRowSelected = value;
			}
		}
	}
}
