// Stand-in for the DevExpress WinForms grid views: DevExpress.XtraGrid.Views.Base.BaseView and
// ScrollVisibility, and DevExpress.XtraGrid.Views.Grid.GridView with the option groups it is set up
// with. The view describes the columns; its GridControl shows them.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
	/// <summary>
	/// Setting an option in these classes never refreshes the grid here; only GridControl,
	/// VertScrollVisibility, EndInit and column changes do. DevExpress views update themselves when
	/// an option changes.
	/// </summary>
	public enum ScrollVisibility
	{
		Never,
		Always,
		Auto
	}

	public class BaseView : Component, ISupportInitialize
	{
		private string FName = string.Empty;
		private GridControl FGridControl;
		private bool FInitializing;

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
		/// The grid this view belongs to; the grid shows it when it is its MainView.
		/// </summary>
		public GridControl GridControl
		{
			get
			{
				return this.FGridControl;
			}
			set
			{
				this.FGridControl = value;
				this.OnChanged();
			}
		}

		public void BeginInit()
		{
			this.FInitializing = true;
		}

		public void EndInit()
		{
			this.FInitializing = false;
			this.OnChanged();
		}

		/// <summary>
		/// Brings the grid up to date with the view's columns and options.
		/// </summary>
		internal void OnChanged()
		{
			if (!this.FInitializing && this.FGridControl != null && this.FGridControl.MainView == this)
			{
				this.FGridControl.RefreshView();
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	using DevExpress.XtraGrid.Views.Base;

	public class GridOptionsBehavior
	{
		private bool FFocusLeaveOnTab;

		/// <summary>
		/// True lets Tab leave the grid.
		/// </summary>
		public bool FocusLeaveOnTab
		{
			get
			{
				return this.FFocusLeaveOnTab;
			}
			set
			{
				this.FFocusLeaveOnTab = value;
			}
		}
	}

	public class GridOptionsClipboard
	{
		private DefaultBoolean FCopyColumnHeaders = DefaultBoolean.Default;

		public DefaultBoolean CopyColumnHeaders
		{
			get
			{
				return this.FCopyColumnHeaders;
			}
			set
			{
				this.FCopyColumnHeaders = value;
			}
		}
	}

	public class GridOptionsCustomization
	{
		private bool FAllowColumnMoving = true;
		private bool FAllowSort = true;

		public bool AllowColumnMoving
		{
			get
			{
				return this.FAllowColumnMoving;
			}
			set
			{
				this.FAllowColumnMoving = value;
			}
		}

		public bool AllowSort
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
	}

	public class GridOptionsMenu
	{
		private bool FEnableColumnMenu = true;
		private bool FEnableFooterMenu = true;
		private bool FEnableGroupPanelMenu = true;
		private bool FShowAutoFilterRowItem = true;
		private bool FShowDateTimeGroupIntervalItems = true;
		private bool FShowGroupSortSummaryItems = true;
		private bool FShowSplitItem = true;

		public bool EnableColumnMenu
		{
			get
			{
				return this.FEnableColumnMenu;
			}
			set
			{
				this.FEnableColumnMenu = value;
			}
		}

		public bool EnableFooterMenu
		{
			get
			{
				return this.FEnableFooterMenu;
			}
			set
			{
				this.FEnableFooterMenu = value;
			}
		}

		public bool EnableGroupPanelMenu
		{
			get
			{
				return this.FEnableGroupPanelMenu;
			}
			set
			{
				this.FEnableGroupPanelMenu = value;
			}
		}

		public bool ShowAutoFilterRowItem
		{
			get
			{
				return this.FShowAutoFilterRowItem;
			}
			set
			{
				this.FShowAutoFilterRowItem = value;
			}
		}

		public bool ShowDateTimeGroupIntervalItems
		{
			get
			{
				return this.FShowDateTimeGroupIntervalItems;
			}
			set
			{
				this.FShowDateTimeGroupIntervalItems = value;
			}
		}

		public bool ShowGroupSortSummaryItems
		{
			get
			{
				return this.FShowGroupSortSummaryItems;
			}
			set
			{
				this.FShowGroupSortSummaryItems = value;
			}
		}

		public bool ShowSplitItem
		{
			get
			{
				return this.FShowSplitItem;
			}
			set
			{
				this.FShowSplitItem = value;
			}
		}
	}

	public class GridOptionsNavigation
	{
		private bool FAutoMoveRowFocus = true;
		private bool FUseTabKey = true;

		public bool AutoMoveRowFocus
		{
			get
			{
				return this.FAutoMoveRowFocus;
			}
			set
			{
				this.FAutoMoveRowFocus = value;
			}
		}

		/// <summary>
		/// False lets Tab leave the grid.
		/// </summary>
		public bool UseTabKey
		{
			get
			{
				return this.FUseTabKey;
			}
			set
			{
				this.FUseTabKey = value;
			}
		}
	}

	public class GridOptionsSelection
	{
		private bool FEnableAppearanceHideSelection = true;
		private bool FMultiSelect;

		public bool EnableAppearanceHideSelection
		{
			get
			{
				return this.FEnableAppearanceHideSelection;
			}
			set
			{
				this.FEnableAppearanceHideSelection = value;
			}
		}

		public bool MultiSelect
		{
			get
			{
				return this.FMultiSelect;
			}
			set
			{
				this.FMultiSelect = value;
			}
		}
	}

	public class GridOptionsView
	{
		private bool FColumnAutoWidth = true;
		private bool FRowAutoHeight;
		private bool FShowColumnHeaders = true;
		private DefaultBoolean FShowHorizontalLines = DefaultBoolean.Default;
		private bool FShowIndicator = true;
		private DefaultBoolean FShowVerticalLines = DefaultBoolean.Default;

		/// <summary>
		/// True stretches the visible columns over the grid's width, in proportion to their Width.
		/// </summary>
		public bool ColumnAutoWidth
		{
			get
			{
				return this.FColumnAutoWidth;
			}
			set
			{
				this.FColumnAutoWidth = value;
			}
		}

		/// <summary>
		/// True makes each row as high as its cells' text.
		/// </summary>
		public bool RowAutoHeight
		{
			get
			{
				return this.FRowAutoHeight;
			}
			set
			{
				this.FRowAutoHeight = value;
			}
		}

		public bool ShowColumnHeaders
		{
			get
			{
				return this.FShowColumnHeaders;
			}
			set
			{
				this.FShowColumnHeaders = value;
			}
		}

		public DefaultBoolean ShowHorizontalLines
		{
			get
			{
				return this.FShowHorizontalLines;
			}
			set
			{
				this.FShowHorizontalLines = value;
			}
		}

		/// <summary>
		/// The row indicator: the row headers at the left.
		/// </summary>
		public bool ShowIndicator
		{
			get
			{
				return this.FShowIndicator;
			}
			set
			{
				this.FShowIndicator = value;
			}
		}

		public DefaultBoolean ShowVerticalLines
		{
			get
			{
				return this.FShowVerticalLines;
			}
			set
			{
				this.FShowVerticalLines = value;
			}
		}
	}

	/// <summary>
	/// A table view. Its options are read by its grid whenever the view or a column changes, and
	/// when the view's initialization ends.
	/// </summary>
	public class GridView : BaseView
	{
		private GridColumnCollection FColumns;
		private GridOptionsBehavior FOptionsBehavior = new GridOptionsBehavior();
		private GridOptionsClipboard FOptionsClipboard = new GridOptionsClipboard();
		private GridOptionsCustomization FOptionsCustomization = new GridOptionsCustomization();
		private GridOptionsMenu FOptionsMenu = new GridOptionsMenu();
		private GridOptionsNavigation FOptionsNavigation = new GridOptionsNavigation();
		private GridOptionsSelection FOptionsSelection = new GridOptionsSelection();
		private GridOptionsView FOptionsView = new GridOptionsView();
		private ScrollVisibility FVertScrollVisibility = ScrollVisibility.Auto;

		public GridView()
		{
			this.FColumns = new GridColumnCollection(this);
		}

		public GridColumnCollection Columns
		{
			get
			{
				return this.FColumns;
			}
		}

		public GridOptionsBehavior OptionsBehavior
		{
			get
			{
				return this.FOptionsBehavior;
			}
		}

		public GridOptionsClipboard OptionsClipboard
		{
			get
			{
				return this.FOptionsClipboard;
			}
		}

		public GridOptionsCustomization OptionsCustomization
		{
			get
			{
				return this.FOptionsCustomization;
			}
		}

		public GridOptionsMenu OptionsMenu
		{
			get
			{
				return this.FOptionsMenu;
			}
		}

		public GridOptionsNavigation OptionsNavigation
		{
			get
			{
				return this.FOptionsNavigation;
			}
		}

		public GridOptionsSelection OptionsSelection
		{
			get
			{
				return this.FOptionsSelection;
			}
		}

		public GridOptionsView OptionsView
		{
			get
			{
				return this.FOptionsView;
			}
		}

		public ScrollVisibility VertScrollVisibility
		{
			get
			{
				return this.FVertScrollVisibility;
			}
			set
			{
				this.FVertScrollVisibility = value;
				this.OnChanged();
			}
		}
	}
}
