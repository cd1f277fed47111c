using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZenmeMex.Common;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
	/// <summary>
	/// Small window telling the user which database(s) are being connected to. The manager shows
	/// it, paints it once and closes it when the check is over.
	/// </summary>
	public class frmConnectStatus : BaseXtraForm
	{
		private const int MAX_TEXT_WIDTH = 420;

		private const int MIN_TEXT_WIDTH = 260;

		private LabelControl lblStatus;

		/// <summary>
		/// aSingleConnect chooses the one-database text; otherwise aConnectString is the list of
		/// databases being connected to.
		/// </summary>
		public frmConnectStatus(string aConnectString, bool aSingleConnect)
		{
			this.InitializeComponent();
			if (aSingleConnect)
			{
				this.lblStatus.Text = string.Format(rsConnectionPoolCommon.ConnectingTo0PleaseWait, aConnectString);
			}
			else
			{
				this.lblStatus.Text = string.Format(rsConnectionPoolCommon.ConnectingToTheFollowingDatabasesPleaseWait0, aConnectString);
			}
			// The window is as large as the (wrapped) text and its padding.
			Size textSize = this.lblStatus.GetPreferredSize(new Size(MAX_TEXT_WIDTH, 0));
			this.lblStatus.Size = new Size(Math.Max(MIN_TEXT_WIDTH, Math.Min(MAX_TEXT_WIDTH, textSize.Width)), textSize.Height);
			this.ClientSize = new Size(this.lblStatus.Width + this.Padding.Horizontal, this.lblStatus.Height + this.Padding.Vertical);
		}

		private void InitializeComponent()
		{
			this.lblStatus = new LabelControl();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = false;
			this.lblStatus.Location = new Point(20, 20);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.TabIndex = 0;
			// 
			// frmConnectStatus
			// 
			this.ControlBox = false;
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConnectStatus";
			this.Padding = new Padding(20);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = string.Empty;
			this.ResumeLayout(false);
		}
	}
}
