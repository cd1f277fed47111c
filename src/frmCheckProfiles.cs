/*
 * The dialog runs a retry loop over the failed connections. CheckProfileStringList stores the
 * profiles, the failure table and the version array in fields, builds the rows and shows the form
 * modally. Each OK click copies the typed PINs onto the matching profiles and hands them to
 * CheckAndGetProfile. A FAILED answer swaps in the returned failure table and rebuilds the rows,
 * while DONE or CANCEL closes the form. The PIN boxes are tied to their profiles through the
 * ProfileString kept in each box's Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZenmeMex.Common;
using ZenmeMex.Common.DevExpressCtrls;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
	/// <summary>
	/// Lists the connections that failed, each with its message and a PIN box, and checks them
	/// again with the typed PINs when OK is clicked. Row i of the list has the controls
	/// lblDisplay{i}, lblMessage{i} and edtPin{i}.
	/// </summary>
	public class frmCheckProfiles : BaseXtraForm
	{
		private const string TITLE = "Check Connections";

		private const string DESCRIPTION = "The following connections could not be made. Type the PIN of each and click OK to connect again.";

		private const int DISPLAY_WIDTH = 200;

		private const int MESSAGE_WIDTH = 230;

		private const int PIN_WIDTH = 130;

		/// <summary>
		/// The caller's array. PINs typed here are written into its profiles, and
		/// CheckAndGetProfile gets it by ref, so it can replace it.
		/// </summary>
		private ConnectionProfile[] FProfileList;

		private DataTable FCheckProfiles;

		/// <summary>
		/// Filled by CheckAndGetProfile and handed back through aDBVersion once ShowDialog returns,
		/// whatever the result.
		/// </summary>
		private string[] FDBVersion;

		/// <summary>
		/// Stays CANCEL unless a check in btnOK_Click returns DONE, so closing with Cancel or
		/// Escape returns CANCEL. This is the value CheckProfileStringList returns.
		/// </summary>
		private int FResult = TConnectionManager.CANCEL;

		/// <summary>
		/// The PIN boxes in row order. The list is rebuilt with the rows and walked by btnOK_Click.
		/// </summary>
		private List<TextEdit> FPinEdits = new List<TextEdit>();

		private BaseTableLayoutPanel tlpCheckProfiles;
		private LabelControl lblDescription;
		private BaseTableLayoutPanel tlpProfiles;
		private VSFlowLayoutPanel flpButtons;
		private DevExpressSimpleButton btnOK;
		private DevExpressSimpleButton btnCancel;

		public frmCheckProfiles()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Shows the failed connections of dtCheckProfiles (columns LookupDisplay, ErrorMessage
		/// and ProfileString) modally. OK puts each typed PIN on the profiles of aProfileList with
		/// that ProfileString and checks them all again: DONE closes the dialog, FAILED lists the
		/// new failures, CANCEL (a declined plan table) closes it. Returns DONE, with the database
		/// versions in aDBVersion, or CANCEL when the dialog was cancelled.
		/// </summary>
		public int CheckProfileStringList(string[] aList, ConnectionProfile[] aProfileList, DataTable dtCheckProfiles, ref string[] aDBVersion)
		{
			this.FProfileList = aProfileList;
			this.FCheckProfiles = dtCheckProfiles;
			this.FDBVersion = aDBVersion;
			// Reset on every call, so a DONE from an earlier showing of the same form is not
			// returned again.
			this.FResult = TConnectionManager.CANCEL;
			this.ShowProfiles();
			this.ShowDialog();
			// Copied back even after a cancel; without any OK click it is the caller's own array
			// again.
			aDBVersion = this.FDBVersion;
			return this.FResult;
		}

		/// <summary>
		/// Rebuilds the list from FCheckProfiles: a header row, then one row per failed connection.
		/// </summary>
		private void ShowProfiles()
		{
			this.tlpProfiles.SuspendLayout();
			// Disposing a control removes it from Controls, so index 0 holds the next control
			// until the collection is empty.
			while (this.tlpProfiles.Controls.Count > 0)
			{
				this.tlpProfiles.Controls[0].Dispose();
			}
			this.FPinEdits.Clear();
			this.tlpProfiles.RowStyles.Clear();
			// A null table gives only the header row and the filler row.
			int rowCount = this.FCheckProfiles == null ? 0 : this.FCheckProfiles.Rows.Count;
			// One header row, one row per failure, and a last row that takes the spare height. For
			// example, 3 failures give 5 rows: header, 3 profile rows and the filler.
			this.tlpProfiles.RowCount = rowCount + 2;
			for (int i = 0; i < rowCount + 1; i++)
			{
				this.tlpProfiles.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			}
			this.tlpProfiles.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpProfiles.Controls.Add(this.NewHeader(rsConnectionPoolCommon.DTCC_LOOKUP_DISPLAY, DISPLAY_WIDTH), 0, 0);
			this.tlpProfiles.Controls.Add(this.NewHeader(rsConnectionPoolCommon.DTCC_ERRORMESSAGE, MESSAGE_WIDTH), 1, 0);
			this.tlpProfiles.Controls.Add(this.NewHeader(rsConnectionPoolCommon.DTCC_PIN, PIN_WIDTH), 2, 0);
			for (int i = 0; i < rowCount; i++)
			{
				DataRow row = this.FCheckProfiles.Rows[i];
				string profileString = GetText(row, "ProfileString");
				string message = GetText(row, "ErrorMessage");
				// An empty message in the table falls back to the first profile in FProfileList
				// with this ProfileString and a non-empty ErrorMessage.
				if (string.IsNullOrEmpty(message))
				{
					message = this.GetProfileErrorMessage(profileString);
				}

				LabelControl lblDisplay = new LabelControl();
				lblDisplay.Anchor = AnchorStyles.Left;
				// Caps the label's width at its column's width; a height of 0 sets no height
				// limit.
				lblDisplay.MaximumSize = new Size(DISPLAY_WIDTH, 0);
				lblDisplay.Name = "lblDisplay" + i.ToString();
				lblDisplay.Text = GetText(row, "LookupDisplay");
				this.tlpProfiles.Controls.Add(lblDisplay, 0, i + 1);

				LabelControl lblMessage = new LabelControl();
				lblMessage.Anchor = AnchorStyles.Left;
				lblMessage.Appearance.ForeColor = Color.Firebrick;
				lblMessage.MaximumSize = new Size(MESSAGE_WIDTH, 0);
				lblMessage.Name = "lblMessage" + i.ToString();
				lblMessage.Text = message;
				this.tlpProfiles.Controls.Add(lblMessage, 1, i + 1);

				TextEdit edtPin = new TextEdit();
				edtPin.Anchor = AnchorStyles.Left;
				edtPin.Name = "edtPin" + i.ToString();
				edtPin.Properties.PasswordChar = '*';
				edtPin.Size = new Size(PIN_WIDTH - 6, 20);
				// TabIndex follows the row, so Tab moves down the PIN boxes in list order.
				edtPin.TabIndex = i;
				// The Tag ties the box to its profile; btnOK_Click matches it against each
				// profile's ProfileString.
				edtPin.Tag = profileString;
				this.tlpProfiles.Controls.Add(edtPin, 2, i + 1);
				this.FPinEdits.Add(edtPin);
			}
			this.tlpProfiles.ResumeLayout(true);
			// Focus goes to the first PIN box when there is at least one row.
			if (this.FPinEdits.Count > 0)
			{
				this.ActiveControl = this.FPinEdits[0];
			}
		}

		private LabelControl NewHeader(string aText, int aWidth)
		{
			LabelControl header = new LabelControl();
			header.Appearance.Font = new Font(this.Font, FontStyle.Bold);
			header.MaximumSize = new Size(aWidth, 0);
			header.Text = aText;
			return header;
		}

		private static string GetText(DataRow aRow, string aColumnName)
		{
			// A missing column and a DBNull both read as empty, so a table that lacks one of the
			// columns still displays.
			if (!aRow.Table.Columns.Contains(aColumnName) || aRow.IsNull(aColumnName))
			{
				return string.Empty;
			}
			return aRow[aColumnName].ToString();
		}

		private string GetProfileErrorMessage(string aProfileString)
		{
			if (this.FProfileList != null)
			{
				foreach (ConnectionProfile profile in this.FProfileList)
				{
					if (profile.ProfileString == aProfileString && !string.IsNullOrEmpty(profile.ErrorMessage))
					{
						return profile.ErrorMessage;
					}
				}
			}
			return string.Empty;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.FProfileList != null)
			{
				foreach (TextEdit edtPin in this.FPinEdits)
				{
					string profileString = (string)edtPin.Tag;
					// Every profile with that ProfileString gets the PIN, not only the first. A
					// profile with no row in the list keeps its PIN.
					for (int i = 0; i < this.FProfileList.Length; i++)
					{
						if (this.FProfileList[i].ProfileString == profileString)
						{
							this.FProfileList[i].Pin = edtPin.Text;
						}
					}
				}
			}
			// The table goes through a local, so FCheckProfiles takes the table returned by the
			// check only in the FAILED branch.
			DataTable dt = this.FCheckProfiles;
			// FProfileList and FDBVersion go by ref, so the check can replace both.
			int result = TConnectionManager.CheckAndGetProfile(ref this.FProfileList, ref dt, ref this.FDBVersion);
			if (result == TConnectionManager.DONE)
			{
				this.FResult = TConnectionManager.DONE;
				// Setting DialogResult on the modal form closes it, so ShowDialog returns and
				// CheckProfileStringList returns DONE.
				this.DialogResult = DialogResult.OK;
			}
			else if (result == TConnectionManager.CANCEL)
			{
				// A CANCEL from the check, such as a declined plan table, ends the dialog just
				// like the Cancel button.
				this.FResult = TConnectionManager.CANCEL;
				this.DialogResult = DialogResult.Cancel;
			}
			else
			{
				// Any other code keeps the dialog open and lists only the failures of this check.
				this.FCheckProfiles = dt;
				this.ShowProfiles();
			}
		}

		private void InitializeComponent()
		{
			this.tlpCheckProfiles = new BaseTableLayoutPanel();
			this.lblDescription = new LabelControl();
			this.tlpProfiles = new BaseTableLayoutPanel();
			this.flpButtons = new VSFlowLayoutPanel();
			this.btnOK = new DevExpressSimpleButton();
			this.btnCancel = new DevExpressSimpleButton();
			this.tlpCheckProfiles.SuspendLayout();
			this.flpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpCheckProfiles
			// 
			this.tlpCheckProfiles.ColumnCount = 1;
			this.tlpCheckProfiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpCheckProfiles.RowCount = 3;
			this.tlpCheckProfiles.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpCheckProfiles.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpCheckProfiles.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
			this.tlpCheckProfiles.Controls.Add(this.lblDescription, 0, 0);
			this.tlpCheckProfiles.Controls.Add(this.tlpProfiles, 0, 1);
			this.tlpCheckProfiles.Controls.Add(this.flpButtons, 0, 2);
			this.tlpCheckProfiles.Dock = DockStyle.Fill;
			this.tlpCheckProfiles.Name = "tlpCheckProfiles";
			this.tlpCheckProfiles.Padding = new Padding(8);
			this.tlpCheckProfiles.TabIndex = 0;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = AnchorStyles.Left;
			this.lblDescription.Margin = new Padding(3, 3, 3, 9);
			this.lblDescription.MaximumSize = new Size(DISPLAY_WIDTH + MESSAGE_WIDTH + PIN_WIDTH, 0);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = DESCRIPTION;
			// 
			// tlpProfiles
			// 
			this.tlpProfiles.AutoScroll = true;
			this.tlpProfiles.BackColor = Color.White;
			this.tlpProfiles.BorderStyle = BorderStyle.FixedSingle;
			this.tlpProfiles.ColumnCount = 3;
			this.tlpProfiles.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, DISPLAY_WIDTH + 6));
			this.tlpProfiles.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, MESSAGE_WIDTH + 6));
			this.tlpProfiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpProfiles.Dock = DockStyle.Fill;
			this.tlpProfiles.Name = "tlpProfiles";
			this.tlpProfiles.Padding = new Padding(3);
			this.tlpProfiles.TabIndex = 1;
			// 
			// flpButtons
			// 
			this.flpButtons.Controls.Add(this.btnCancel);
			this.flpButtons.Controls.Add(this.btnOK);
			this.flpButtons.Dock = DockStyle.Fill;
			this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flpButtons.Margin = new Padding(0);
			this.flpButtons.Name = "flpButtons";
			this.flpButtons.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(90, 26);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(90, 26);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// frmCheckProfiles
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(620, 320);
			this.Controls.Add(this.tlpCheckProfiles);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(480, 240);
			this.Name = "frmCheckProfiles";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = TITLE;
			this.flpButtons.ResumeLayout(false);
			this.tlpCheckProfiles.ResumeLayout(false);
			this.tlpCheckProfiles.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
