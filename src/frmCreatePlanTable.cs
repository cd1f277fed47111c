/*
 * The dialog only collects a choice. The caller creates it with the table name, the tablespaces
 * and the script, shows it, and after OK reads TableSpace. The script box is read-only, so the
 * script shown cannot be edited here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZenmeMex.Common;
using ZenmeMex.Common.DevExpressCtrls;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
	/// <summary>
	/// Asks whether to create the plan table the user lacks: shows its name and script and lets
	/// the user choose its tablespace. OK or Cancel closes it with that DialogResult.
	/// </summary>
	public class frmCreatePlanTable : BaseXtraForm
	{
		private const string TITLE = "Create Plan Table";

		private const string TABLE_NAME_CAPTION = "Table name:";

		private const string TABLESPACE_CAPTION = "Tablespace:";

		private const string SCRIPT_CAPTION = "Script:";

		private BaseTableLayoutPanel tlpPlanTable;
		private LabelControl lblDescription;
		private LabelControl lblTableNameCaption;
		private LabelControl lblTableName;
		private LabelControl lblTablespaceCaption;
		/// <summary>
		/// A drop-down list, so only a listed tablespace can be chosen.
		/// </summary>
		private ComboBox cbTablespace;
		private LabelControl lblScriptCaption;
		private TextBox txtScript;
		private VSFlowLayoutPanel flpButtons;
		private DevExpressSimpleButton btnOK;
		private DevExpressSimpleButton btnCancel;

		/// <summary>
		/// The tablespace shown first is the default one when aTablespaceList holds it, else the
		/// list's first.
		/// </summary>
		public frmCreatePlanTable(string aTableName, List<string> aTablespaceList, string aTableScript)
		{
			this.InitializeComponent();
			this.lblDescription.Text = rsConnectionPoolCommon.CreatePlanTable_Description;
			this.lblTableName.Text = aTableName;
			this.txtScript.Text = aTableScript;
			// A null list is treated like an empty one.
			if (aTablespaceList != null)
			{
				foreach (string tablespace in aTablespaceList)
				{
					this.cbTablespace.Items.Add(tablespace);
				}
			}
			// IndexOf compares by Equals, so the default tablespace is selected only when an item
			// matches it exactly. An empty list leaves the index at -1.
			int index = this.cbTablespace.Items.IndexOf(rsConnectionPoolCommon.CreatePlanTable_DefaultTablespace);
			if (index < 0 && this.cbTablespace.Items.Count > 0)
			{
				index = 0;
			}
			// An index of -1 is accepted and leaves nothing selected, so TableSpace is then empty.
			this.cbTablespace.SelectedIndex = index;
		}

		/// <summary>
		/// The tablespace chosen; empty when there was none to choose.
		/// </summary>
		public string TableSpace
		{
			get
			{
				return this.cbTablespace.SelectedItem == null ? string.Empty : this.cbTablespace.SelectedItem.ToString();
			}
		}

		private void InitializeComponent()
		{
			this.tlpPlanTable = new BaseTableLayoutPanel();
			this.lblDescription = new LabelControl();
			this.lblTableNameCaption = new LabelControl();
			this.lblTableName = new LabelControl();
			this.lblTablespaceCaption = new LabelControl();
			this.cbTablespace = new ComboBox();
			this.lblScriptCaption = new LabelControl();
			this.txtScript = new TextBox();
			this.flpButtons = new VSFlowLayoutPanel();
			this.btnOK = new DevExpressSimpleButton();
			this.btnCancel = new DevExpressSimpleButton();
			this.tlpPlanTable.SuspendLayout();
			this.flpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpPlanTable
			// 
			this.tlpPlanTable.ColumnCount = 2;
			this.tlpPlanTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.tlpPlanTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpPlanTable.RowCount = 6;
			this.tlpPlanTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpPlanTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpPlanTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpPlanTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpPlanTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpPlanTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
			this.tlpPlanTable.Controls.Add(this.lblDescription, 0, 0);
			this.tlpPlanTable.SetColumnSpan(this.lblDescription, 2);
			this.tlpPlanTable.Controls.Add(this.lblTableNameCaption, 0, 1);
			this.tlpPlanTable.Controls.Add(this.lblTableName, 1, 1);
			this.tlpPlanTable.Controls.Add(this.lblTablespaceCaption, 0, 2);
			this.tlpPlanTable.Controls.Add(this.cbTablespace, 1, 2);
			this.tlpPlanTable.Controls.Add(this.lblScriptCaption, 0, 3);
			this.tlpPlanTable.SetColumnSpan(this.lblScriptCaption, 2);
			this.tlpPlanTable.Controls.Add(this.txtScript, 0, 4);
			this.tlpPlanTable.SetColumnSpan(this.txtScript, 2);
			this.tlpPlanTable.Controls.Add(this.flpButtons, 0, 5);
			this.tlpPlanTable.SetColumnSpan(this.flpButtons, 2);
			this.tlpPlanTable.Dock = DockStyle.Fill;
			this.tlpPlanTable.Name = "tlpPlanTable";
			this.tlpPlanTable.Padding = new Padding(8);
			this.tlpPlanTable.TabIndex = 0;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = AnchorStyles.Left;
			this.lblDescription.Appearance.Font = new Font("Tahoma", 9F, FontStyle.Bold);
			this.lblDescription.Margin = new Padding(3, 3, 3, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.TabIndex = 0;
			// 
			// lblTableNameCaption
			// 
			this.lblTableNameCaption.Anchor = AnchorStyles.Left;
			this.lblTableNameCaption.Name = "lblTableNameCaption";
			this.lblTableNameCaption.TabIndex = 1;
			this.lblTableNameCaption.Text = TABLE_NAME_CAPTION;
			// 
			// lblTableName
			// 
			this.lblTableName.Anchor = AnchorStyles.Left;
			this.lblTableName.Name = "lblTableName";
			this.lblTableName.TabIndex = 2;
			// 
			// lblTablespaceCaption
			// 
			this.lblTablespaceCaption.Anchor = AnchorStyles.Left;
			this.lblTablespaceCaption.Name = "lblTablespaceCaption";
			this.lblTablespaceCaption.TabIndex = 3;
			this.lblTablespaceCaption.Text = TABLESPACE_CAPTION;
			// 
			// cbTablespace
			// 
			this.cbTablespace.Anchor = AnchorStyles.Left;
			this.cbTablespace.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbTablespace.Name = "cbTablespace";
			this.cbTablespace.Size = new Size(220, 21);
			this.cbTablespace.TabIndex = 4;
			// 
			// lblScriptCaption
			// 
			this.lblScriptCaption.Anchor = AnchorStyles.Left;
			this.lblScriptCaption.Margin = new Padding(3, 9, 3, 3);
			this.lblScriptCaption.Name = "lblScriptCaption";
			this.lblScriptCaption.TabIndex = 5;
			this.lblScriptCaption.Text = SCRIPT_CAPTION;
			// 
			// txtScript
			// 
			this.txtScript.BackColor = SystemColors.Window;
			this.txtScript.Dock = DockStyle.Fill;
			this.txtScript.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtScript.Multiline = true;
			this.txtScript.Name = "txtScript";
			this.txtScript.ReadOnly = true;
			this.txtScript.ScrollBars = ScrollBars.Both;
			this.txtScript.TabIndex = 6;
			this.txtScript.WordWrap = false;
			// 
			// flpButtons
			// 
			this.flpButtons.Controls.Add(this.btnCancel);
			this.flpButtons.Controls.Add(this.btnOK);
			this.flpButtons.Dock = DockStyle.Fill;
			this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flpButtons.Margin = new Padding(0);
			this.flpButtons.Name = "flpButtons";
			this.flpButtons.TabIndex = 7;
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
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(90, 26);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// frmCreatePlanTable
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(560, 420);
			this.Controls.Add(this.tlpPlanTable);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCreatePlanTable";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = TITLE;
			this.flpButtons.ResumeLayout(false);
			this.tlpPlanTable.ResumeLayout(false);
			this.tlpPlanTable.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
