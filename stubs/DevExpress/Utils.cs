// Stand-in for the DevExpress.Utils types of the DevExpress WinForms suite (AppearanceObject,
// DefaultBoolean, KeyShortcut, WordWrap), on System.Windows.Forms and System.Drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean
	{
		True,
		False,
		Default
	}

	public enum WordWrap
	{
		Default,
		Wrap,
		NoWrap
	}

	/// <summary>
	/// A key combination; the hyperlink editor stores it as the key that opens its link.
	/// </summary>
	public class KeyShortcut
	{
		private Keys FKey;

		public KeyShortcut(Keys aKey)
		{
			this.FKey = aKey;
		}
	}

	public class AppearanceOptions
	{
		private AppearanceObject FOwner;
		private bool FUseFont;
		private bool FUseForeColor;
		private bool FUseBackColor;
		private bool FUseTextOptions;

		internal AppearanceOptions(AppearanceObject aOwner)
		{
			this.FOwner = aOwner;
		}

		public bool UseFont
		{
			get
			{
				return this.FUseFont;
			}
			set
			{
				this.FUseFont = value;
				this.FOwner.OnChanged();
			}
		}

		public bool UseForeColor
		{
			get
			{
				return this.FUseForeColor;
			}
			set
			{
				this.FUseForeColor = value;
				this.FOwner.OnChanged();
			}
		}

		public bool UseBackColor
		{
			get
			{
				return this.FUseBackColor;
			}
			set
			{
				this.FUseBackColor = value;
				this.FOwner.OnChanged();
			}
		}

		public bool UseTextOptions
		{
			get
			{
				return this.FUseTextOptions;
			}
			set
			{
				this.FUseTextOptions = value;
				this.FOwner.OnChanged();
			}
		}
	}

	public class TextOptions
	{
		private AppearanceObject FOwner;
		private WordWrap FWordWrap = WordWrap.Default;

		internal TextOptions(AppearanceObject aOwner)
		{
			this.FOwner = aOwner;
		}

		public WordWrap WordWrap
		{
			get
			{
				return this.FWordWrap;
			}
			set
			{
				this.FWordWrap = value;
				this.FOwner.OnChanged();
			}
		}
	}

	/// <summary>
	/// Colours and font of a control or grid cell. Setting a colour or the font also switches on
	/// its Use option; the owner applies every used value to itself whenever one changes.
	/// </summary>
	public class AppearanceObject
	{
		private Color FForeColor = Color.Empty;
		private Color FBackColor = Color.Empty;
		private Font FFont;
		private AppearanceOptions FOptions;
		private TextOptions FTextOptions;

		internal event EventHandler Changed;

		public AppearanceObject()
		{
			this.FOptions = new AppearanceOptions(this);
			this.FTextOptions = new TextOptions(this);
		}

		public Color ForeColor
		{
			get
			{
				return this.FForeColor;
			}
			set
			{
				this.FForeColor = value;
				this.FOptions.UseForeColor = true;
			}
		}

		public Color BackColor
		{
			get
			{
				return this.FBackColor;
			}
			set
			{
				this.FBackColor = value;
				this.FOptions.UseBackColor = true;
			}
		}

		public Font Font
		{
			get
			{
				return this.FFont;
			}
			set
			{
				this.FFont = value;
				this.FOptions.UseFont = true;
			}
		}

		public AppearanceOptions Options
		{
			get
			{
				return this.FOptions;
			}
		}

		public TextOptions TextOptions
		{
			get
			{
				return this.FTextOptions;
			}
		}

		internal void OnChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Puts the used values on aControl. Unused values are left alone, so a colour set on the
		/// control directly stays.
		/// </summary>
		internal void ApplyTo(Control aControl)
		{
			if (this.FOptions.UseForeColor && !this.FForeColor.IsEmpty)
			{
				aControl.ForeColor = this.FForeColor;
			}
			if (this.FOptions.UseBackColor && !this.FBackColor.IsEmpty)
			{
				aControl.BackColor = this.FBackColor;
			}
			if (this.FOptions.UseFont && this.FFont != null)
			{
				aControl.Font = this.FFont;
			}
		}
	}
}
