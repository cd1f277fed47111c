// Stand-in for the DevExpress WinForms grid DevExpress.XtraGrid.GridControl (with its
// ViewRepositoryCollection): a control holding a DataGridView (its only child control, docked to
// fill it) that shows the DataSource rows (a list such as BindingList<T>, or a DataTable) in the
// visible columns of the MainView, each by its FieldName, in the order of the view's Columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class ViewRepositoryCollection : List<BaseView>
	{
	}

	public class GridControl : Control, ISupportInitialize
	{
		private DataGridView FGrid;
		private BaseView FMainView;
		private object FDataSource;
		private bool FInitializing;
		private RepositoryItemCollection FRepositoryItems = new RepositoryItemCollection();
		private ViewRepositoryCollection FViewCollection = new ViewRepositoryCollection();

		public GridControl()
		{
			this.FGrid = new DataGridView();
			this.FGrid.Dock = DockStyle.Fill;
			this.FGrid.AutoGenerateColumns = false;
			this.FGrid.AllowUserToAddRows = false;
			this.FGrid.AllowUserToDeleteRows = false;
			this.FGrid.AllowUserToResizeRows = false;
			this.FGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.FGrid.BackgroundColor = SystemColors.Window;
			this.FGrid.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.FGrid);
		}

		/// <summary>
		/// The view shown; its visible columns become the DataGridView's columns.
		/// </summary>
		public BaseView MainView
		{
			get
			{
				return this.FMainView;
			}
			set
			{
				this.FMainView = value;
				this.RefreshView();
			}
		}

		/// <summary>
		/// The rows: a list (changes of a BindingList show at once) or a DataTable.
		/// </summary>
		public object DataSource
		{
			get
			{
				return this.FDataSource;
			}
			set
			{
				this.FDataSource = value;
				this.RefreshView();
			}
		}

		public RepositoryItemCollection RepositoryItems
		{
			get
			{
				return this.FRepositoryItems;
			}
		}

		public ViewRepositoryCollection ViewCollection
		{
			get
			{
				return this.FViewCollection;
			}
		}

		public void BeginInit()
		{
			this.FInitializing = true;
		}

		public void EndInit()
		{
			this.FInitializing = false;
			this.RefreshView();
		}

		/// <summary>
		/// Rebuilds the DataGridView's columns when the visible columns changed, puts the view's
		/// options and the columns' settings on it and binds it to the DataSource.
		/// </summary>
		internal void RefreshView()
		{
			if (this.FInitializing)
			{
				return;
			}
			GridView view = this.FMainView as GridView;
			// Columns are kept in the order of view.Columns, whereas DevExpress orders visible
			// columns by VisibleIndex.
			List<GridColumn> shown = new List<GridColumn>();
			if (view != null)
			{
				foreach (GridColumn column in view.Columns)
				{
					if (column.Visible)
					{
						shown.Add(column);
					}
				}
			}
			bool same = this.FGrid.Columns.Count == shown.Count;
			for (int i = 0; same && i < shown.Count; i++)
			{
				same = this.FGrid.Columns[i].Tag == shown[i] && this.FGrid.Columns[i].DataPropertyName == shown[i].FieldName;
			}
			if (!same)
			{
				this.FGrid.DataSource = null;
				this.FGrid.Columns.Clear();
				foreach (GridColumn column in shown)
				{
					// Every column is a text box column headed by its FieldName. DevExpress heads
					// it with the Caption and draws its cells with the ColumnEdit editor, which
					// here only decides word wrap.
					DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
					gridColumn.Tag = column;
					gridColumn.Name = column.Name;
					gridColumn.DataPropertyName = column.FieldName;
					gridColumn.HeaderText = column.FieldName;
					this.FGrid.Columns.Add(gridColumn);
				}
			}
			if (view != null)
			{
				this.ApplyView(view);
			}
			if (!object.ReferenceEquals(this.FGrid.DataSource, this.FDataSource))
			{
				this.FGrid.DataSource = this.FDataSource;
			}
		}

		private void ApplyView(GridView aView)
		{
			GridOptionsView optionsView = aView.OptionsView;
			this.FGrid.ColumnHeadersVisible = optionsView.ShowColumnHeaders;
			this.FGrid.RowHeadersVisible = optionsView.ShowIndicator;
			bool horizontalLines = optionsView.ShowHorizontalLines != DefaultBoolean.False;
			bool verticalLines = optionsView.ShowVerticalLines != DefaultBoolean.False;
			if (horizontalLines && verticalLines)
			{
				this.FGrid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
			}
			else if (horizontalLines)
			{
				this.FGrid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			}
			else if (verticalLines)
			{
				this.FGrid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
			}
			else
			{
				this.FGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
			}
			this.FGrid.AutoSizeColumnsMode = optionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
			this.FGrid.AutoSizeRowsMode = optionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
			bool vertical = aView.VertScrollVisibility != ScrollVisibility.Never;
			bool horizontal = !optionsView.ColumnAutoWidth;
			if (vertical && horizontal)
			{
				this.FGrid.ScrollBars = ScrollBars.Both;
			}
			else if (vertical)
			{
				this.FGrid.ScrollBars = ScrollBars.Vertical;
			}
			else if (horizontal)
			{
				this.FGrid.ScrollBars = ScrollBars.Horizontal;
			}
			else
			{
				this.FGrid.ScrollBars = ScrollBars.None;
			}
			this.FGrid.MultiSelect = aView.OptionsSelection.MultiSelect;
			this.FGrid.AllowUserToOrderColumns = aView.OptionsCustomization.AllowColumnMoving;
			this.FGrid.StandardTab = aView.OptionsBehavior.FocusLeaveOnTab || !aView.OptionsNavigation.UseTabKey;
			foreach (DataGridViewColumn gridColumn in this.FGrid.Columns)
			{
				this.ApplyColumn(aView, (GridColumn)gridColumn.Tag, gridColumn);
			}
		}

		private void ApplyColumn(GridView aView, GridColumn aColumn, DataGridViewColumn aGridColumn)
		{
			if (aView.OptionsView.ColumnAutoWidth)
			{
				aGridColumn.FillWeight = Math.Max(1, aColumn.Width);
			}
			else
			{
				aGridColumn.Width = Math.Max(aGridColumn.MinimumWidth, aColumn.Width);
			}
			aGridColumn.ReadOnly = !aColumn.OptionsColumn.AllowEdit;
			bool sortable = aView.OptionsCustomization.AllowSort && aColumn.OptionsColumn.AllowSort != DefaultBoolean.False;
			aGridColumn.SortMode = sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			AppearanceObject appearance = aColumn.AppearanceCell;
			DataGridViewCellStyle style = new DataGridViewCellStyle();
			if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty)
			{
				style.ForeColor = appearance.ForeColor;
			}
			if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty)
			{
				style.BackColor = appearance.BackColor;
			}
			if (appearance.Options.UseFont && appearance.Font != null)
			{
				style.Font = appearance.Font;
			}
			bool wrap = aColumn.ColumnEdit is RepositoryItemMemoEdit;
			if (appearance.Options.UseTextOptions && appearance.TextOptions.WordWrap != WordWrap.Default)
			{
				wrap = appearance.TextOptions.WordWrap == WordWrap.Wrap;
			}
			style.WrapMode = wrap ? DataGridViewTriState.True : DataGridViewTriState.False;
			// Cells of such a column can still take focus here; only their selection colours are
			// hidden. DevExpress keeps focus off them.
			if (!aColumn.OptionsColumn.AllowFocus)
			{
				style.SelectionForeColor = style.ForeColor.IsEmpty ? this.FGrid.DefaultCellStyle.ForeColor : style.ForeColor;
				style.SelectionBackColor = style.BackColor.IsEmpty ? this.FGrid.DefaultCellStyle.BackColor : style.BackColor;
			}
			aGridColumn.DefaultCellStyle = style;
		}
	}
}
