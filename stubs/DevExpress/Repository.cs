// Stand-in for the DevExpress.XtraEditors.Repository types of the DevExpress WinForms editors: the
// repository items that hold an editor's settings (RepositoryItem, RepositoryItemTextEdit,
// RepositoryItemMemoEdit, RepositoryItemHyperLinkEdit, RepositoryItemPictureEdit,
// RepositoryItemCheckEdit) and the grid's RepositoryItemCollection.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>
	/// An editor's settings. The editor that owns it listens to Changed and applies them.
	/// </summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		private string FName = string.Empty;
		private AppearanceObject FAppearance = new AppearanceObject();
		private BorderStyles FBorderStyle = BorderStyles.Default;

		internal event EventHandler Changed;

		public RepositoryItem()
		{
			this.FAppearance.Changed += new EventHandler(this.Appearance_Changed);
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

		public AppearanceObject Appearance
		{
			get
			{
				return this.FAppearance;
			}
		}

		public BorderStyles BorderStyle
		{
			get
			{
				return this.FBorderStyle;
			}
			set
			{
				this.FBorderStyle = value;
				this.OnChanged();
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			this.OnChanged();
		}

		internal void OnChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this, EventArgs.Empty);
			}
		}

		private void Appearance_Changed(object sender, EventArgs e)
		{
			this.OnChanged();
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		private char FPasswordChar = '\0';

		public char PasswordChar
		{
			get
			{
				return this.FPasswordChar;
			}
			set
			{
				this.FPasswordChar = value;
				this.OnChanged();
			}
		}
	}

	/// <summary>
	/// A multi-line text editor's settings; a grid column with it wraps its text.
	/// </summary>
	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
	}

	public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
	{
		private KeyShortcut FStartKey;

		/// <summary>
		/// The key that opens the link (the stand-in's link opens on Space and Enter whatever
		/// this holds).
		/// </summary>
		public KeyShortcut StartKey
		{
			get
			{
				return this.FStartKey;
			}
			set
			{
				this.FStartKey = value;
			}
		}
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		private double FZoomAccelerationFactor = 1D;

		public double ZoomAccelerationFactor
		{
			get
			{
				return this.FZoomAccelerationFactor;
			}
			set
			{
				this.FZoomAccelerationFactor = value;
			}
		}
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
	}

	public class RepositoryItemCollection : List<RepositoryItem>
	{
	}
}
