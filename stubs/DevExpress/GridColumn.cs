// Stand-in for the DevExpress WinForms grid column types DevExpress.XtraGrid.Columns.GridColumn,
// GridColumnCollection and OptionsColumn. A column shows its view's rows' FieldName values; its
// Visible and Width reach the grid at once.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		private bool FAllowEdit = true;
		private bool FAllowFocus = true;
		private DefaultBoolean FAllowGroup = DefaultBoolean.Default;
		private bool FAllowIncrementalSearch = true;
		private DefaultBoolean FAllowMerge = DefaultBoolean.Default;
		private bool FAllowMove = true;
		private bool FAllowShowHide = true;
		private DefaultBoolean FAllowSort = DefaultBoolean.Default;
		private bool FShowCaption = true;
		private bool FShowInCustomizationForm = true;
		private bool FShowInExpressionEditor = true;
		private bool FTabStop = true;

		/// <summary>
		/// False makes the column's cells read-only.
		/// </summary>
		public bool AllowEdit
		{
			get
			{
				return this.FAllowEdit;
			}
			set
			{
				this.FAllowEdit = value;
			}
		}

		/// <summary>
		/// False draws the column's selected cells as unselected ones.
		/// </summary>
		public bool AllowFocus
		{
			get
			{
				return this.FAllowFocus;
			}
			set
			{
				this.FAllowFocus = value;
			}
		}

		public DefaultBoolean AllowGroup
		{
			get
			{
				return this.FAllowGroup;
			}
			set
			{
				this.FAllowGroup = value;
			}
		}

		public bool AllowIncrementalSearch
		{
			get
			{
				return this.FAllowIncrementalSearch;
			}
			set
			{
				this.FAllowIncrementalSearch = value;
			}
		}

		public DefaultBoolean AllowMerge
		{
			get
			{
				return this.FAllowMerge;
			}
			set
			{
				this.FAllowMerge = value;
			}
		}

		public bool AllowMove
		{
			get
			{
				return this.FAllowMove;
			}
			set
			{
				this.FAllowMove = value;
			}
		}

		public bool AllowShowHide
		{
			get
			{
				return this.FAllowShowHide;
			}
			set
			{
				this.FAllowShowHide = value;
			}
		}

		/// <summary>
		/// False makes the column not sortable by a header click.
		/// </summary>
		public DefaultBoolean AllowSort
		{
			get
			{
				return this.FAllowSort;
			}
			set
			{
				this.FAllowSort = value;
			}
		}

		public bool ShowCaption
		{
			get
			{
				return this.FShowCaption;
			}
			set
			{
				this.FShowCaption = value;
			}
		}

		public bool ShowInCustomizationForm
		{
			get
			{
				return this.FShowInCustomizationForm;
			}
			set
			{
				this.FShowInCustomizationForm = value;
			}
		}

		public bool ShowInExpressionEditor
		{
			get
			{
				return this.FShowInExpressionEditor;
			}
			set
			{
				this.FShowInExpressionEditor = value;
			}
		}

		public bool TabStop
		{
			get
			{
				return this.FTabStop;
			}
			set
			{
				this.FTabStop = value;
			}
		}
	}

	/// <summary>
	/// A grid column. As in the suite, a new column is hidden until Visible is set.
	/// </summary>
	public class GridColumn : Component
	{
		private string FName = string.Empty;
		private string FFieldName = string.Empty;
		private bool FVisible = false;
		private int FWidth = 75;
		private AppearanceObject FAppearanceCell = new AppearanceObject();
		private OptionsColumn FOptionsColumn = new OptionsColumn();
		private RepositoryItem FColumnEdit;
		private GridView FView;

		public GridColumn()
		{
			this.FAppearanceCell.Changed += new EventHandler(this.AppearanceCell_Changed);
		}

		public string Name
		{
			get
			{
				return this.FName;
			}
			set
			{
				this.FName = value;
			}
		}

		/// <summary>
		/// The name of the row property (or DataTable column) the column shows.
		/// </summary>
		public string FieldName
		{
			get
			{
				return this.FFieldName;
			}
			set
			{
				this.FFieldName = value;
				this.OnChanged();
			}
		}

		public bool Visible
		{
			get
			{
				return this.FVisible;
			}
			set
			{
				this.FVisible = value;
				this.OnChanged();
			}
		}

		/// <summary>
		/// The column's width; with the view's ColumnAutoWidth the visible columns share the grid's
		/// width in proportion to it.
		/// </summary>
		public int Width
		{
			get
			{
				return this.FWidth;
			}
			set
			{
				this.FWidth = value;
				this.OnChanged();
			}
		}

		public AppearanceObject AppearanceCell
		{
			get
			{
				return this.FAppearanceCell;
			}
		}

		public OptionsColumn OptionsColumn
		{
			get
			{
				return this.FOptionsColumn;
			}
		}

		/// <summary>
		/// The cells' editor; a memo editor wraps the text.
		/// </summary>
		public RepositoryItem ColumnEdit
		{
			get
			{
				return this.FColumnEdit;
			}
			set
			{
				this.FColumnEdit = value;
				this.OnChanged();
			}
		}

		internal GridView View
		{
			get
			{
				return this.FView;
			}
			set
			{
				this.FView = value;
			}
		}

		private void OnChanged()
		{
			if (this.FView != null)
			{
				this.FView.OnChanged();
			}
		}

		private void AppearanceCell_Changed(object sender, EventArgs e)
		{
			this.OnChanged();
		}
	}

	public class GridColumnCollection : Collection<GridColumn>
	{
		private GridView FView;

		internal GridColumnCollection(GridView aView)
		{
			this.FView = aView;
		}

		public void AddRange(GridColumn[] aColumns)
		{
			foreach (GridColumn column in aColumns)
			{
				this.Add(column);
			}
		}

		protected override void InsertItem(int aIndex, GridColumn aItem)
		{
			aItem.View = this.FView;
			base.InsertItem(aIndex, aItem);
			this.FView.OnChanged();
		}
	}
}
