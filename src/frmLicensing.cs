using ZenmeMex.Common;
using ZenmeMex.Common.Business;
using ZenmeMex.Common.Foundation;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZenmeMex.OraPerfPreferences;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
	public class frmLicensing : BaseXtraForm
	{
		/// <summary>
		/// Picks the masking mode for the key box for the life of the form: true keeps only the
		/// last QSAUTH_LEN characters, false masks by dash-separated segments.
		/// </summary>
		private bool FQSAuth = false;

		/// <summary>
		/// Count of trailing characters left visible when FQSAuth is true; keys of this length or
		/// shorter are shown unchanged.
		/// </summary>
		private const int QSAUTH_LEN = 5;

		/// <summary>
		/// In dash mode, a key without a dash after position 0 that is longer than this gets
		/// (length - 23) asterisks before the unexpected-format text, so a 30-character key gets 7
		/// asterisks.
		/// </summary>
		private const int UNEXPECTED_LEN = 23;

		/// <summary>
		/// Raw key last accepted; Cancel shows its masked form, and a failed Apply puts the
		/// previous value back.
		/// </summary>
		private string FAuthKey;

		/// <summary>
		/// Site message that Cancel restores; it changes only after a successful Apply.
		/// </summary>
		private string FSiteMessage;

		/// <summary>
		/// Raw text typed into the key box, saved on Leave, because the control itself holds masked
		/// text when unfocused. Apply reads this field, and it is emptied after construction,
		/// Cancel and a successful Apply.
		/// </summary>
		private string FInEditKey;

		/// <summary>
		/// License number found by the last ShowLicenseDetails call; empty when there was none or
		/// an error was shown. The retrieval link appends it to its address.
		/// </summary>
		private string FLicenseNum;

		/// <summary>
		/// Rows bound to the grid; ShowLicenseDetails clears and rebuilds them on every call.
		/// </summary>
		private BindingList<TShowLicenseDetails> FLicenseDetails = new BindingList<TShowLicenseDetails>();

		/// <summary>
		/// Copy of the grid rows taken on the first Change License click, which Cancel binds again.
		/// Count 0 means no copy has been taken yet. A successful Apply clears it, so the next
		/// Change License takes a new copy.
		/// </summary>
		private BindingList<TShowLicenseDetails> FOrigLicenseDetails = new BindingList<TShowLicenseDetails>();

		/// <summary>
		/// This and the next three fields hold the visibility and expiry label state saved with
		/// FOrigLicenseDetails and put back by Cancel.
		/// </summary>
		private bool FRetrieveLicenseVisible = false;

		private bool FPanelLicenseVisible = false;

		private string FExpire;

		private System.Drawing.Color FExpireColor;

		/// <summary>
		/// Set to false by ShowLicenseDetails when it sees an error message or an expired message
		/// type, and set to true after a successful Apply. It stays false until ShowLicenseDetails
		/// runs.
		/// </summary>
		private bool IsValidLicense;

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private ZenmeMex.Common.BasePanel basePanel1;
		private ZenmeMex.Common.DevExpressHyperLinkEdit HyperLinkEditLicense;
		private DevExpress.XtraEditors.LabelControl lblVersion;
		private DevExpress.XtraEditors.LabelControl lblTitle;
		private ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton btnClose;
		private DevExpress.XtraEditors.PictureEdit pictureEdit1;
		private ZenmeMex.Common.BasePanel basePanel3;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton btnApply;
		private ZenmeMex.Common.DevExpressHyperLinkEdit HyperLinkEditPurchaseLicense;
		private ZenmeMex.Common.DevExpressHyperLinkEdit HyperLinkEditExtendTrial;
		private ZenmeMex.Common.DevExpressHyperLinkEdit HyperLinkEditRetrieveLicense;
		private DevExpress.XtraEditors.TextEdit edtSiteMessage;
		private DevExpress.XtraEditors.TextEdit edtAuthKey;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private ZenmeMex.Common.BasePanel pnlLicense;
		private DevExpress.XtraEditors.PictureEdit pictureEdit2;
		private DevExpress.XtraEditors.LabelControl lblExpire;
		private ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton btnCancel;
		private ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton btnChangeLicense;
		private ZenmeMex.Common.DevExpressGridView devExpressGridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private ZenmeMex.Common.BaseTableLayoutPanel tlpLicensing;
		private ZenmeMex.Common.BaseTableLayoutPanel tlpLicenseAgreement;
		private ZenmeMex.Common.BaseTableLayoutPanel tlpLicenseDetails;
		private ZenmeMex.Common.VSFlowLayoutPanel vsFlowLayoutPanel1;
		private ZenmeMex.Common.BaseTableLayoutPanel tlpKeyAndSiteMessage;
		private ZenmeMex.Common.VSFlowLayoutPanel vsFlowLayoutPanel2;
		private ZenmeMex.Common.DevExpressGridControl GridControlLicenseDetails;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

		public bool ValidLicenseKey
		{
			get
			{
				return this.IsValidLicense;
			}
		}

		/// <summary>
		/// Hides Apply, Cancel, the trial panel and two links until ShowLicenseDetails decides on
		/// them. Setting the key text here raises EditValueChanged, which enables Apply when the
		/// key is not blank, even though Apply is still hidden.
		/// </summary>
		public frmLicensing(string aLicenseKey, string aSiteMessage, bool IsCPMKey, string aLanguageName_ForApplication)
		{
			this.InitializeComponent();
			this.btnApply.Visible = false;
			this.btnCancel.Visible = false;
			this.pnlLicense.Visible = false;
			this.HyperLinkEditExtendTrial.Visible = false;
			this.HyperLinkEditPurchaseLicense.Visible = false;
			this.FQSAuth = IsCPMKey;
			this.FInEditKey = string.Empty;
			this.FLicenseNum = string.Empty;
			this.FAuthKey = aLicenseKey;
			this.edtAuthKey.Text = this.Obfuscation(this.FQSAuth, this.FAuthKey);
			this.FSiteMessage = aSiteMessage;
			this.edtSiteMessage.Text = aSiteMessage;
		}

		/// <summary>
		/// Populates the license dialog fields from an instance of LicenseDetails
		/// </summary>
		public void ShowLicenseDetails(LicenseDetails aLicDetails)
		{
			// Cleared so the retrieval link falls back to its plain address unless this call finds
			// a license number.
			this.FLicenseNum = string.Empty;

            //Reset to Valid license to default if there is no error in license validity
            this.IsValidLicense = true;

			// Exact, case-sensitive comparison against the raw KeyType string; any other text,
			// including null, hides the link.
			if (aLicDetails.KeyType == "TERM" || aLicDetails.KeyType == "Permanent")
			{
				this.HyperLinkEditRetrieveLicense.Visible = true;
			}
			else
			{
				this.HyperLinkEditRetrieveLicense.Visible = false;
			}
			// For subscriptions the extend, purchase and Change License controls stay hidden while
			// the panel is shown.
			if (aLicDetails.ShowTrialBox)
			{
				this.pnlLicense.Visible = true;
				this.HyperLinkEditExtendTrial.Visible = !aLicDetails.Subscription;

				this.HyperLinkEditPurchaseLicense.Visible = !aLicDetails.Subscription;

				this.btnChangeLicense.Visible = !aLicDetails.Subscription;
				// A message type that GetExpireMessage does not handle leaves the label empty.
				this.lblExpire.Text = this.GetExpireMessage(aLicDetails);
				this.IsValidLicense = this.CheckLicenseValid(aLicDetails);
				// The colour follows the Expired flag alone, separately from the message type used
				// for the text and validity.
				if (aLicDetails.Expired)
				{
					this.lblExpire.ForeColor = Color.Red;
				}
				else
				{
					this.lblExpire.ForeColor = SystemColors.WindowText;
				}
			}
			else
			{
				this.pnlLicense.Visible = false;
				this.HyperLinkEditExtendTrial.Visible = false;
				this.HyperLinkEditPurchaseLicense.Visible = false;
				this.btnChangeLicense.Visible = !aLicDetails.Subscription;
			}
			// Subscriptions show the license number unmasked in the key box and relabel it;
			// FAuthKey keeps the original key, so Cancel brings back the masked key.
			if (aLicDetails.Subscription)
			{
				this.edtAuthKey.Text = aLicDetails.LicenseNumber;
				this.labelControl3.Text = "Number:";
			}
			// Resets the layout left by an earlier error call. Without this, each repeated error
			// would widen the column by another 100, so 371 becomes 471, then 571.
			this.gridColumn1.Visible = true;
			this.gridColumn2.Width = 371;
			this.FLicenseDetails.Clear();
			// An error message replaces every other row: one row with the name column hidden and
			// the value column widened from 371 to 471.
			if (!string.IsNullOrEmpty(aLicDetails.ErrMsg))
			{
				this.gridColumn1.Visible = false;
				this.gridColumn2.Width = this.gridColumn2.Width + 100;
				this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.ERROR, aLicDetails.ErrMsg));
				this.IsValidLicense = false;
			}
			else
			{
				// Rows are added in a fixed order: key type, license number, edition, quantity,
				// options, remaining trials, expiration date. A null or empty source field skips
				// its row.
				if (!string.IsNullOrEmpty(aLicDetails.KeyType))
				{
					TShowLicenseDetails licenseKeyTypeDetails = this.GetLicenseKeyTypeDetails(aLicDetails);
					this.FLicenseDetails.Add(licenseKeyTypeDetails);
				}
				if (!string.IsNullOrEmpty(aLicDetails.LicenseNumber))
				{
					this.FLicenseNum = aLicDetails.LicenseNumber;
					this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.LICENSE_NUMBER, aLicDetails.LicenseNumber));
				}
				if (!string.IsNullOrEmpty(aLicDetails.ProductName))
				{
					this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.EDITION, aLicDetails.ProductName));
				}
				if (!string.IsNullOrEmpty(aLicDetails.Quantity))
				{
					// Finite quantity types put the Quantity text, passed through
					// DisplayFormat.ToTryParseDisplay, into a resource pattern specific to that
					// type.
					QtyType qtyType = LicenseDetails.ParseQuantityType(aLicDetails.QuantityType);
					switch (qtyType)
					{
						case QtyType.Seat:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.Seat, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.Server:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.Server, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.CPUSocket:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.CPUSocket, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.CPU:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.CPU, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.Instance:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.Instance, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.Core:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.Core, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.ConcurrentUser:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.ConcurrentUser, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseSeat:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseSeat, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseServer:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseServer, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseCPUSocket:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseCPUSocket, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseCPU:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseCPU, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseInstance:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseInstance, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseCore:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseCore, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.EnterpriseConcurrentUser:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.EnterpriseConcurrentUser, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteSeat:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteSeat, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteServer:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteServer, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteCPUSocket:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteCPUSocket, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteCPU:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteCPU, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteInstance:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteInstance, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteCore:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteCore, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						case QtyType.SiteConcurrentUser:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, string.Format(rsConnectionPoolCommon.SiteConcurrentUser, DisplayFormat.ToTryParseDisplay(aLicDetails.Quantity))));
								break;
							}
						// Unlimited types show fixed resource text and ignore the Quantity value.
						case QtyType.EnterpriseUnlimitedSeat:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedSeat));
								break;
							}
						case QtyType.EnterpriseUnlimitedServer:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedServer));
								break;
							}
						case QtyType.EnterpriseUnlimitedCPUSocket:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedCPUSocket));
								break;
							}
						case QtyType.EnterpriseUnlimitedCPU:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedCPU));
								break;
							}
						case QtyType.EnterpriseUnlimitedInstance:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedInstance));
								break;
							}
						case QtyType.EnterpriseUnlimitedCore:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedCore));
								break;
							}
						case QtyType.EnterpriseUnlimitedConcurrentUser:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.EnterpriseUnlimitedConcurrentUser));
								break;
							}
						case QtyType.SiteUnlimitedSeat:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedSeat));
								break;
							}
						case QtyType.SiteUnlimitedServer:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedServer));
								break;
							}
						case QtyType.SiteUnlimitedCPUSocket:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedCPUSocket));
								break;
							}
						case QtyType.SiteUnlimitedCPU:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedCPU));
								break;
							}
						case QtyType.SiteUnlimitedInstance:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedInstance));
								break;
							}
						case QtyType.SiteUnlimitedCore:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedCore));
								break;
							}
						case QtyType.SiteUnlimitedConcurrentUser:
							{
								this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.QUANTITY, rsConnectionPoolCommon.SiteUnlimitedConcurrentUser));
								break;
							}

						// A type not listed above adds no quantity row, even though Quantity is
						// not empty.
						default:
							{
								break;
							}
					}
				}
				if (!string.IsNullOrEmpty(aLicDetails.Options))
				{
					this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.OPTIONS, aLicDetails.Options));
				}
				if (!string.IsNullOrEmpty(aLicDetails.RemainingTrial))
				{
					this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.REMAINING_TRIALS, aLicDetails.RemainingTrial));
				}
				if (!string.IsNullOrEmpty(aLicDetails.ExpirationDate))
				{
					this.FLicenseDetails.Add(new TShowLicenseDetails(rsConnectionPoolCommon.EXPIRATION_DATE, aLicDetails.ExpirationDate));
				}
			}
			// Rebinds on each call, which also undoes Cancel binding the grid to
			// FOrigLicenseDetails.
			this.GridControlLicenseDetails.DataSource = this.FLicenseDetails;
		}

		/// <summary>
		/// Get the expiration message for display
		/// </summary>
		private string GetExpireMessage(LicenseDetails aLicDetails)
		{
			// Starts empty, so any parsed type not listed returns an empty string. Expired and
			// one-day cases use fixed text; the others put TrialBoxMsg into the resource pattern.
			string str = string.Empty;
			TrialMsgType trialMsgType = LicenseDetails.ParseTrialMsgType(aLicDetails.TrialBoxMsgType);
			switch (trialMsgType)
			{
				case TrialMsgType.AlreadyExpired:
					{
						str = rsConnectionPoolCommon.AlreadyExpired;
						break;
					}
				case TrialMsgType.TERMExpired:
					{
						str = string.Format(rsConnectionPoolCommon.TERMExpired, aLicDetails.TrialBoxMsg);
						break;
					}
				case TrialMsgType.TERMWillExpire1Day:
					{
						str = rsConnectionPoolCommon.TERMWillExpire1Day;
						break;
					}
				case TrialMsgType.TERMWillExpireDays:
					{
						str = string.Format(rsConnectionPoolCommon.TERMWillExpireDays, aLicDetails.TrialBoxMsg);
						break;
					}
				case TrialMsgType.EnterpriseTERMExpired:
					{
						str = string.Format(rsConnectionPoolCommon.EnterpriseTERMExpired, aLicDetails.TrialBoxMsg);
						break;
					}
				case TrialMsgType.EnterpriseTERMWillExpire1Day:
					{
						str = rsConnectionPoolCommon.EnterpriseTERMWillExpire1Day;
						break;
					}
				case TrialMsgType.EnterpriseTERMWillExpireDays:
					{
						str = string.Format(rsConnectionPoolCommon.EnterpriseTERMWillExpireDays, aLicDetails.TrialBoxMsg);
						break;
					}
				case TrialMsgType.TrialExpired:
					{
						str = string.Format(rsConnectionPoolCommon.TrialExpired, aLicDetails.TrialBoxMsg);
						break;
					}
				case TrialMsgType.TrialWillExpireDays:
					{
						str = string.Format(rsConnectionPoolCommon.TrialWillExpireDays, aLicDetails.TrialBoxMsg);
						break;
					}
				case TrialMsgType.TrialWillExpire1Day:
					{
						str = rsConnectionPoolCommon.TrialWillExpire1Day;
						break;
					}
			}
			return str;
		}

		/// <summary>
		/// Only the four expired message types make the license invalid; warnings about coming
		/// expiry and unrecognized types count as valid.
		/// </summary>
		private bool CheckLicenseValid(LicenseDetails aLicDetails)
		{
			Boolean isValid = true;
			TrialMsgType trialMsgType = LicenseDetails.ParseTrialMsgType(aLicDetails.TrialBoxMsgType);

			if ((trialMsgType == TrialMsgType.AlreadyExpired || trialMsgType == TrialMsgType.TERMExpired ||
				 trialMsgType == TrialMsgType.EnterpriseTERMExpired || trialMsgType == TrialMsgType.TrialExpired))
			{
				isValid = false;
			}
			return isValid;
		}

		/// <summary>
		/// Return text that shows the license key information
		/// </summary>
		private TShowLicenseDetails GetLicenseKeyTypeDetails(LicenseDetails aLicDetails)
		{
			// Stays null for any parsed key type that the switch does not list.
			TShowLicenseDetails showLicenseDetail = null;
			LicenseKeyType keyType = LicenseDetails.ParseKeyType(aLicDetails.KeyType);
			switch (keyType)
			{
				// Enterprise TERM message types switch the text to contract wording with
				// TrialBoxMsg filled in; every other TERM message type shows the plain TERM label.
				case LicenseKeyType.TERM:
					{
						TrialMsgType trialMsgType = LicenseDetails.ParseTrialMsgType(aLicDetails.TrialBoxMsgType);
						switch (trialMsgType)
						{
							case TrialMsgType.EnterpriseTERMExpired:
								{
									showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, string.Format(rsConnectionPoolCommon.EnterpriseContractExpired, aLicDetails.TrialBoxMsg));
									break;
								}

							case TrialMsgType.EnterpriseTERMWillExpire1Day:
								{
									showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.EnterpriseContractWillExpire1Day);
									break;
								}

							case TrialMsgType.EnterpriseTERMWillExpireDays:
								{
									showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, string.Format(rsConnectionPoolCommon.EnterpriseContractWillExpireDays, aLicDetails.TrialBoxMsg));
									break;
								}

							default:
								{
									showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.ktTERM);
									break;
								}
						}
						break;
					}
				case LicenseKeyType.Permanent:
					{
						showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.ktPermanent);
						break;
					}
				case LicenseKeyType.Trial:
					{
						showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.ktTrial);
						break;
					}
				case LicenseKeyType.Freeware:
					{
						showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.ktFreeware);
						break;
					}
				case LicenseKeyType.Unknown:
					{
						showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.ktUnknown);
						break;
					}
				case LicenseKeyType.Invalid:
					{
						showLicenseDetail = new TShowLicenseDetails(rsConnectionPoolCommon.KEYTYPE, rsConnectionPoolCommon.ktInvalid);
						break;
					}
			}
			return showLicenseDetail;
		}

		/// <summary>
		/// Key and site message stay read-only until Change License is clicked. The designer text
		/// of lblVersion serves as a composite format string that takes the major, minor, minor2
		/// and build numbers in that order.
		/// </summary>
		private void frmLicensing_Load(object sender, EventArgs e)
		{
			this.SetKeyAndSite(false);
			string text = this.lblVersion.Text;
			text = string.Format(text, TCommon.GetProductMajorVersion(),
										TCommon.GetProductMinorVersion(),
										TCommon.GetProductMinor2Version(),
										TCommon.GetProductBuildVersion());
			this.lblVersion.Text = text;
		}

		/// <summary>
		/// Returns a display form of the key. With aIsQSAuth, "ABCDEFGH" becomes "***DEFGH".
		/// Otherwise "AB-CD-EF" becomes "***CD-EF", and "AB-CD-EF-GH" masks through the second dash
		/// to give "******EF-GH". In both dashed examples the output length equals the key length.
		/// </summary>
		private string Obfuscation(bool aIsQSAuth, string aKey)
		{
			int length;
			int firstDash;
			int secondDash;
			int thirdDash;
			string str = aKey;
			// Null and empty keys come back as they are.
			if (string.IsNullOrEmpty(aKey))
			{
				return str;
			}
			length = aKey.Length;
			if (!aIsQSAuth)
			{
				firstDash = aKey.IndexOf("-");
				// Covers both no dash (-1) and a leading dash (0); both are treated as an
				// unexpected format.
				if (firstDash <= 0)
				{
					if (length <= UNEXPECTED_LEN)
					{
						str = rsConnectionPoolCommon.UNEXPECTED_KEY_FORMAT;
					}
					else
					{
						str = string.Concat("".PadLeft(length - UNEXPECTED_LEN, '*'), rsConnectionPoolCommon.UNEXPECTED_KEY_FORMAT);
					}
				}
				else
				{
					// thirdDash is only read when secondDash > 0, so the search from position 0 when
					// secondDash is -1 has no effect.
					secondDash = aKey.IndexOf("-", firstDash + 1);
					thirdDash = aKey.IndexOf("-", secondDash + 1);
					// With exactly one dash, secondDash is -1 and the key is returned unmasked.
					if (secondDash > 0)
					{
						if (thirdDash <= 0)
						{
							str = string.Concat("".PadLeft(firstDash + 1, '*'), aKey.Substring(firstDash + 1, length - firstDash - 1));
						}
						else
						{
							str = string.Concat("".PadLeft(secondDash + 1, '*'), aKey.Substring(secondDash + 1, length - secondDash - 1));
						}
					}
				}
			}
			else if (length <= QSAUTH_LEN)
			{
				return str;
			}
			else
			{
				str = string.Concat("".PadLeft(length - QSAUTH_LEN, '*'), aKey.Substring(length - QSAUTH_LEN, QSAUTH_LEN));
			}
			return str;
		}

		/// <summary>
		/// Key and site message boxes are always enabled or disabled together.
		/// </summary>
		private void SetKeyAndSite(bool aEnable)
		{
			this.edtAuthKey.Enabled = aEnable;
			this.edtSiteMessage.Enabled = aEnable;
		}

		/// <summary>
		/// Apply is enabled only when the key box holds non-blank text after trimming; masked text
		/// also counts as non-blank.
		/// </summary>
		private void edtAuthKey_EditValueChanged(object sender, EventArgs e)
		{
			if (this.edtAuthKey.EditValue == null || string.IsNullOrEmpty(this.edtAuthKey.EditValue.ToString().Trim()))
			{
				this.btnApply.Enabled = false;
				return;
			}
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Replaces the masked display with the raw edit text. FInEditKey is empty until the user
		/// types, so the first focus shows an empty box rather than the current key.
		/// </summary>
		private void edtAuthKey_Enter(object sender, EventArgs e)
		{
			this.edtAuthKey.Text = this.FInEditKey;
		}

		/// <summary>
		/// Order matters: the raw text must be saved before the box is masked, or FInEditKey would
		/// store the masked string.
		/// </summary>
		private void edtAuthKey_Leave(object sender, EventArgs e)
		{
			this.FInEditKey = this.edtAuthKey.Text;
			this.edtAuthKey.Text = this.Obfuscation(this.FQSAuth, this.FInEditKey);
		}

		/// <summary>
		/// Runs the same key-box test as the key handler, so the site message text never affects
		/// whether Apply is enabled.
		/// </summary>
		private void edtSiteMessage_EditValueChanged(object sender, EventArgs e)
		{
			if (this.edtAuthKey.EditValue == null || string.IsNullOrEmpty(this.edtAuthKey.EditValue.ToString().Trim()))
			{
				this.btnApply.Enabled = false;
				return;
			}
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Passes a fixed web address to Process.Start.
		/// </summary>
		private void HyperLinkEditPurchaseLicense_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
		{
			Process.Start("https://shop.vendor.example/682/purl-shop");
		}

		/// <summary>
		/// Passes a fixed web address to Process.Start.
		/// </summary>
		private void HyperLinkEditExtendTrial_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
		{
			Process.Start("https://www.vendor.example/company/contact-us.aspx");
		}

		/// <summary>
		/// When ShowLicenseDetails found a license number, it is appended as a query parameter;
		/// Uri.EscapeDataString percent-encodes reserved characters such as spaces or '&amp;'.
		/// </summary>
		private void HyperLinkEditRetrieveLicense_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
		{
			if (string.IsNullOrEmpty(this.FLicenseNum))
			{
				Process.Start("https://license.vendor.example/tims/keyRetrieval.do?");
			}
			else
			{
				Process.Start(string.Concat("https://license.vendor.example/tims/keyRetrieval.do?licenseNumber=", Uri.EscapeDataString(this.FLicenseNum)));
			}
		}

		/// <summary>
		/// Builds the path to Documentation\License.rtf next to the executable. Disposing the
		/// Process object releases only the local handle, not the program that opened the file.
		/// </summary>
		private void HyperLinkEditLicense_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
		{
			string applicationDirPath = TCommon.AppendDirectorySeparator(Path.GetDirectoryName(Application.ExecutablePath)) + "Documentation\\License.rtf";
			using (Process process = new Process())
			{
				process.StartInfo.FileName = applicationDirPath;
				process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
				process.Start();
			}
		}

		/// <summary>
		/// The first three lines set the links visible, but later lines override them with the
		/// saved values, so the saved state decides what is shown. This relies on Change License
		/// having filled those fields; Cancel is visible only after that click.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.HyperLinkEditRetrieveLicense.Visible = true;
			this.HyperLinkEditExtendTrial.Visible = true;
			this.HyperLinkEditPurchaseLicense.Visible = true;
			this.btnCancel.Visible = false;
			this.btnChangeLicense.BringToFront();
			this.btnChangeLicense.Visible = true;
			this.btnApply.Visible = false;
			// Cleared so that the next time the key box gets focus it starts empty.
			this.FInEditKey = string.Empty;
			this.edtAuthKey.Text = this.Obfuscation(this.FQSAuth, this.FAuthKey);
			this.edtSiteMessage.Text = this.FSiteMessage;
			this.SetKeyAndSite(false);
			this.HyperLinkEditRetrieveLicense.Visible = this.FRetrieveLicenseVisible;
			this.pnlLicense.Visible = this.FPanelLicenseVisible;
			this.HyperLinkEditExtendTrial.Visible = this.FPanelLicenseVisible;
			this.HyperLinkEditPurchaseLicense.Visible = this.FPanelLicenseVisible;
			this.lblExpire.Text = this.FExpire;
			this.lblExpire.ForeColor = this.FExpireColor;
			this.gridColumn1.Visible = true;
			this.gridColumn2.Width = 371;
			// Shows the rows saved at the first Change License click, not the current
			// FLicenseDetails.
			this.GridControlLicenseDetails.DataSource = this.FOrigLicenseDetails;
		}

		/// <summary>
		/// Keeps the previous key so it can be restored. FInEditKey, which the key box Leave
		/// handler fills, becomes FAuthKey before the call because ApplyLicense receives FAuthKey.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			string str = "";
			str = this.FAuthKey;
			this.FAuthKey = this.FInEditKey;
			if (TConnectionManager.ApplyLicense(this, this.FAuthKey, this.edtSiteMessage.Text, true))
			{
				this.edtAuthKey.Text = this.Obfuscation(this.FQSAuth, this.FAuthKey);
				this.FSiteMessage = this.edtSiteMessage.Text;
				this.FInEditKey = string.Empty;
				this.SetKeyAndSite(false);
				this.btnApply.Visible = false;
				this.btnCancel.Visible = false;
				this.btnChangeLicense.BringToFront();
				this.btnChangeLicense.Visible = true;
				this.HyperLinkEditRetrieveLicense.Visible = true;
				this.HyperLinkEditExtendTrial.Visible = true;
				this.HyperLinkEditPurchaseLicense.Visible = true;
				// Clearing the copy makes the next Change License take a new copy of the current
				// rows and visibility.
				this.FOrigLicenseDetails.Clear();

                //Set Valid License because new license key is applied
                this.IsValidLicense = true;
			}
			else
			{
				// On failure the buttons stay in edit mode and FAuthKey returns to its earlier
				// value, so Cancel still shows the old key.
				this.FAuthKey = str;
			}
		}

		private void btnChangeLicense_Click(object sender, EventArgs e)
		{
			// The copy is taken only while FOrigLicenseDetails is empty, so repeated Change
			// License and Cancel cycles keep the first saved state. If the grid has no rows, the
			// count stays 0 and the state is saved again on each click.
			if (this.FOrigLicenseDetails.Count == 0)
			{
				for (int i = 0; i < this.FLicenseDetails.Count; i++)
				{
					// Each row is copied into a new object rather than the list being shared.
					this.FOrigLicenseDetails.Add(new TShowLicenseDetails(this.FLicenseDetails[i].Name, this.FLicenseDetails[i].Value));
				}
				this.FRetrieveLicenseVisible = this.HyperLinkEditRetrieveLicense.Visible;
				this.FPanelLicenseVisible = this.pnlLicense.Visible;
				this.FExpire = this.lblExpire.Text;
				this.FExpireColor = this.lblExpire.ForeColor;
			}
			this.HyperLinkEditRetrieveLicense.Visible = false;
			this.HyperLinkEditExtendTrial.Visible = false;
			this.HyperLinkEditPurchaseLicense.Visible = false;
			this.btnChangeLicense.Visible = false;
			this.btnCancel.Visible = true;
			this.btnCancel.BringToFront();
			this.btnApply.Visible = true;
			this.SetKeyAndSite(true);
			// The old site message remains in FSiteMessage for Cancel to restore.
			this.edtSiteMessage.Text = string.Empty;
			// Focusing runs the Enter handler, which swaps the masked text for FInEditKey. That is
			// empty here unless a failed Apply left typed text behind.
			this.edtAuthKey.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout from the form's resources and connects every event handler used above,
		/// including Load and the key box Enter and Leave. btnClose returns DialogResult.OK and is
		/// also the CancelButton, so pressing Esc closes the form with OK.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicensing));
			this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.basePanel1 = new ZenmeMex.Common.BasePanel();
			this.tlpLicenseAgreement = new ZenmeMex.Common.BaseTableLayoutPanel();
			this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
			this.lblTitle = new DevExpress.XtraEditors.LabelControl();
			this.HyperLinkEditLicense = new ZenmeMex.Common.DevExpressHyperLinkEdit();
			this.lblVersion = new DevExpress.XtraEditors.LabelControl();
			this.btnClose = new ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton();
			this.basePanel3 = new ZenmeMex.Common.BasePanel();
			this.tlpLicenseDetails = new ZenmeMex.Common.BaseTableLayoutPanel();
			this.GridControlLicenseDetails = new ZenmeMex.Common.DevExpressGridControl();
			this.devExpressGridView1 = new ZenmeMex.Common.DevExpressGridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.vsFlowLayoutPanel2 = new ZenmeMex.Common.VSFlowLayoutPanel();
			this.btnCancel = new ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton();
			this.btnApply = new ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton();
			this.btnChangeLicense = new ZenmeMex.Common.DevExpressCtrls.DevExpressSimpleButton();
			this.vsFlowLayoutPanel1 = new ZenmeMex.Common.VSFlowLayoutPanel();
			this.HyperLinkEditRetrieveLicense = new ZenmeMex.Common.DevExpressHyperLinkEdit();
			this.HyperLinkEditExtendTrial = new ZenmeMex.Common.DevExpressHyperLinkEdit();
			this.HyperLinkEditPurchaseLicense = new ZenmeMex.Common.DevExpressHyperLinkEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.pnlLicense = new ZenmeMex.Common.BasePanel();
			this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
			this.lblExpire = new DevExpress.XtraEditors.LabelControl();
			this.tlpKeyAndSiteMessage = new ZenmeMex.Common.BaseTableLayoutPanel();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.edtSiteMessage = new DevExpress.XtraEditors.TextEdit();
			this.edtAuthKey = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.tlpLicensing = new ZenmeMex.Common.BaseTableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
			this.basePanel1.SuspendLayout();
			this.tlpLicenseAgreement.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditLicense.Properties)).BeginInit();
			this.basePanel3.SuspendLayout();
			this.tlpLicenseDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridControlLicenseDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.devExpressGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			this.vsFlowLayoutPanel2.SuspendLayout();
			this.vsFlowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditRetrieveLicense.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditExtendTrial.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditPurchaseLicense.Properties)).BeginInit();
			this.pnlLicense.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
			this.tlpKeyAndSiteMessage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtSiteMessage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAuthKey.Properties)).BeginInit();
			this.tlpLicensing.SuspendLayout();
			this.SuspendLayout();
			// 
			// repositoryItemMemoEdit1
			// 
			this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
			// 
			// basePanel1
			// 
			resources.ApplyResources(this.basePanel1, "basePanel1");
			this.basePanel1.BackColor = System.Drawing.Color.White;
			this.basePanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.basePanel1.Controls.Add(this.tlpLicenseAgreement);
			this.basePanel1.Name = "basePanel1";
			// 
			// tlpLicenseAgreement
			// 
			resources.ApplyResources(this.tlpLicenseAgreement, "tlpLicenseAgreement");
			this.tlpLicenseAgreement.Controls.Add(this.pictureEdit1, 1, 0);
			this.tlpLicenseAgreement.Controls.Add(this.lblTitle, 0, 0);
			this.tlpLicenseAgreement.Controls.Add(this.HyperLinkEditLicense, 0, 2);
			this.tlpLicenseAgreement.Controls.Add(this.lblVersion, 0, 1);
			this.tlpLicenseAgreement.Name = "tlpLicenseAgreement";
			// 
			// pictureEdit1
			// 
			resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
			this.pictureEdit1.Name = "pictureEdit1";
			this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEdit1.Properties.ZoomAccelerationFactor = 1D;
			this.tlpLicenseAgreement.SetRowSpan(this.pictureEdit1, 3);
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblTitle.Appearance.Font")));
			this.lblTitle.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblTitle.Appearance.ForeColor")));
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// HyperLinkEditLicense
			// 
			resources.ApplyResources(this.HyperLinkEditLicense, "HyperLinkEditLicense");
			this.HyperLinkEditLicense.Cursor = System.Windows.Forms.Cursors.Hand;
			this.HyperLinkEditLicense.Name = "HyperLinkEditLicense";
			this.HyperLinkEditLicense.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("HyperLinkEditLicense.Properties.Appearance.Font")));
			this.HyperLinkEditLicense.Properties.Appearance.Options.UseFont = true;
			this.HyperLinkEditLicense.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.HyperLinkEditLicense.Properties.StartKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Space);
			this.HyperLinkEditLicense.ShowToolTips = false;
			this.HyperLinkEditLicense.ShowUnderLineWhenEdit = false;
			this.HyperLinkEditLicense.UseParentColorIfTransparent = true;
			this.HyperLinkEditLicense.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.HyperLinkEditLicense_OpenLink);
			// 
			// lblVersion
			// 
			this.lblVersion.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblVersion.Appearance.ForeColor")));
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Name = "btnClose";
			// 
			// basePanel3
			// 
			resources.ApplyResources(this.basePanel3, "basePanel3");
			this.basePanel3.BackColor = System.Drawing.Color.White;
			this.basePanel3.Controls.Add(this.tlpLicenseDetails);
			this.basePanel3.Name = "basePanel3";
			// 
			// tlpLicenseDetails
			// 
			resources.ApplyResources(this.tlpLicenseDetails, "tlpLicenseDetails");
			this.tlpLicenseDetails.Controls.Add(this.GridControlLicenseDetails, 0, 6);
			this.tlpLicenseDetails.Controls.Add(this.labelControl5, 0, 5);
			this.tlpLicenseDetails.Controls.Add(this.vsFlowLayoutPanel2, 0, 4);
			this.tlpLicenseDetails.Controls.Add(this.vsFlowLayoutPanel1, 0, 3);
			this.tlpLicenseDetails.Controls.Add(this.labelControl2, 0, 1);
			this.tlpLicenseDetails.Controls.Add(this.pnlLicense, 0, 0);
			this.tlpLicenseDetails.Controls.Add(this.tlpKeyAndSiteMessage, 0, 2);
			this.tlpLicenseDetails.Name = "tlpLicenseDetails";
			// 
			// GridControlLicenseDetails
			// 
			resources.ApplyResources(this.GridControlLicenseDetails, "GridControlLicenseDetails");
			this.GridControlLicenseDetails.MainView = this.devExpressGridView1;
			this.GridControlLicenseDetails.Name = "GridControlLicenseDetails";
			this.GridControlLicenseDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit1,
			this.repositoryItemMemoEdit2});
			this.GridControlLicenseDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.devExpressGridView1});
			// 
			// devExpressGridView1
			// 
			this.devExpressGridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2});
			this.devExpressGridView1.GridControl = this.GridControlLicenseDetails;
			this.devExpressGridView1.MustHasRowSelected = false;
			this.devExpressGridView1.Name = "devExpressGridView1";
			this.devExpressGridView1.OptionsBehavior.FocusLeaveOnTab = true;
			this.devExpressGridView1.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
			this.devExpressGridView1.OptionsCustomization.AllowColumnMoving = false;
			this.devExpressGridView1.OptionsCustomization.AllowSort = false;
			this.devExpressGridView1.OptionsMenu.EnableColumnMenu = false;
			this.devExpressGridView1.OptionsMenu.EnableFooterMenu = false;
			this.devExpressGridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.devExpressGridView1.OptionsMenu.ShowAutoFilterRowItem = false;
			this.devExpressGridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.devExpressGridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.devExpressGridView1.OptionsMenu.ShowSplitItem = false;
			this.devExpressGridView1.OptionsNavigation.AutoMoveRowFocus = false;
			this.devExpressGridView1.OptionsNavigation.UseTabKey = false;
			this.devExpressGridView1.OptionsSelection.EnableAppearanceHideSelection = false;
			this.devExpressGridView1.OptionsSelection.MultiSelect = true;
			this.devExpressGridView1.OptionsView.ColumnAutoWidth = true;
			this.devExpressGridView1.OptionsView.RowAutoHeight = true;
			this.devExpressGridView1.OptionsView.ShowColumnHeaders = false;
			this.devExpressGridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.devExpressGridView1.OptionsView.ShowIndicator = false;
			this.devExpressGridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.devExpressGridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			// 
			// gridColumn1
			// 
			this.gridColumn1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.BackColor")));
			this.gridColumn1.AppearanceCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.ForeColor")));
			this.gridColumn1.AppearanceCell.Options.UseForeColor = true;
			this.gridColumn1.FieldName = "Name";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowFocus = false;
			this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn1.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn1.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.OptionsColumn.AllowShowHide = false;
			this.gridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn1.OptionsColumn.ShowCaption = false;
			this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn1.OptionsColumn.ShowInExpressionEditor = false;
			this.gridColumn1.OptionsColumn.TabStop = false;
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			// 
			// gridColumn2
			// 
			this.gridColumn2.AppearanceCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridColumn2.AppearanceCell.ForeColor")));
			this.gridColumn2.AppearanceCell.Options.UseForeColor = true;
			this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn2.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.gridColumn2.ColumnEdit = this.repositoryItemMemoEdit2;
			this.gridColumn2.FieldName = "Value";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowFocus = false;
			this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn2.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn2.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn2.OptionsColumn.AllowMove = false;
			this.gridColumn2.OptionsColumn.AllowShowHide = false;
			this.gridColumn2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn2.OptionsColumn.ShowCaption = false;
			this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn2.OptionsColumn.ShowInExpressionEditor = false;
			this.gridColumn2.OptionsColumn.TabStop = false;
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			// 
			// repositoryItemMemoEdit2
			// 
			this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
			// 
			// repositoryItemCheckEdit1
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// labelControl5
			// 
			this.labelControl5.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl5.Appearance.ForeColor")));
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// vsFlowLayoutPanel2
			// 
			resources.ApplyResources(this.vsFlowLayoutPanel2, "vsFlowLayoutPanel2");
			this.vsFlowLayoutPanel2.Controls.Add(this.btnCancel);
			this.vsFlowLayoutPanel2.Controls.Add(this.btnApply);
			this.vsFlowLayoutPanel2.Controls.Add(this.btnChangeLicense);
			this.vsFlowLayoutPanel2.Name = "vsFlowLayoutPanel2";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnChangeLicense
			// 
			resources.ApplyResources(this.btnChangeLicense, "btnChangeLicense");
			this.btnChangeLicense.Name = "btnChangeLicense";
			this.btnChangeLicense.Click += new System.EventHandler(this.btnChangeLicense_Click);
			// 
			// vsFlowLayoutPanel1
			// 
			resources.ApplyResources(this.vsFlowLayoutPanel1, "vsFlowLayoutPanel1");
			this.vsFlowLayoutPanel1.Controls.Add(this.HyperLinkEditRetrieveLicense);
			this.vsFlowLayoutPanel1.Controls.Add(this.HyperLinkEditExtendTrial);
			this.vsFlowLayoutPanel1.Controls.Add(this.HyperLinkEditPurchaseLicense);
			this.vsFlowLayoutPanel1.Name = "vsFlowLayoutPanel1";
			// 
			// HyperLinkEditRetrieveLicense
			// 
			resources.ApplyResources(this.HyperLinkEditRetrieveLicense, "HyperLinkEditRetrieveLicense");
			this.HyperLinkEditRetrieveLicense.Cursor = System.Windows.Forms.Cursors.Hand;
			this.HyperLinkEditRetrieveLicense.Name = "HyperLinkEditRetrieveLicense";
			this.HyperLinkEditRetrieveLicense.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("HyperLinkEditRetrieveLicense.Properties.Appearance.Font")));
			this.HyperLinkEditRetrieveLicense.Properties.Appearance.Options.UseFont = true;
			this.HyperLinkEditRetrieveLicense.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.HyperLinkEditRetrieveLicense.Properties.StartKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Space);
			this.HyperLinkEditRetrieveLicense.ShowToolTips = false;
			this.HyperLinkEditRetrieveLicense.ShowUnderLineWhenEdit = false;
			this.HyperLinkEditRetrieveLicense.UseParentColorIfTransparent = true;
			this.HyperLinkEditRetrieveLicense.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.HyperLinkEditRetrieveLicense_OpenLink);
			// 
			// HyperLinkEditExtendTrial
			// 
			resources.ApplyResources(this.HyperLinkEditExtendTrial, "HyperLinkEditExtendTrial");
			this.HyperLinkEditExtendTrial.Cursor = System.Windows.Forms.Cursors.Hand;
			this.HyperLinkEditExtendTrial.Name = "HyperLinkEditExtendTrial";
			this.HyperLinkEditExtendTrial.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("HyperLinkEditExtendTrial.Properties.Appearance.Font")));
			this.HyperLinkEditExtendTrial.Properties.Appearance.Options.UseFont = true;
			this.HyperLinkEditExtendTrial.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.HyperLinkEditExtendTrial.Properties.StartKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Space);
			this.HyperLinkEditExtendTrial.ShowToolTips = false;
			this.HyperLinkEditExtendTrial.ShowUnderLineWhenEdit = false;
			this.HyperLinkEditExtendTrial.UseParentColorIfTransparent = true;
			this.HyperLinkEditExtendTrial.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.HyperLinkEditExtendTrial_OpenLink);
			// 
			// HyperLinkEditPurchaseLicense
			// 
			resources.ApplyResources(this.HyperLinkEditPurchaseLicense, "HyperLinkEditPurchaseLicense");
			this.HyperLinkEditPurchaseLicense.Cursor = System.Windows.Forms.Cursors.Hand;
			this.HyperLinkEditPurchaseLicense.Name = "HyperLinkEditPurchaseLicense";
			this.HyperLinkEditPurchaseLicense.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("HyperLinkEditPurchaseLicense.Properties.Appearance.Font")));
			this.HyperLinkEditPurchaseLicense.Properties.Appearance.Options.UseFont = true;
			this.HyperLinkEditPurchaseLicense.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.HyperLinkEditPurchaseLicense.Properties.StartKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Space);
			this.HyperLinkEditPurchaseLicense.ShowToolTips = false;
			this.HyperLinkEditPurchaseLicense.ShowUnderLineWhenEdit = false;
			this.HyperLinkEditPurchaseLicense.UseParentColorIfTransparent = true;
			this.HyperLinkEditPurchaseLicense.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.HyperLinkEditPurchaseLicense_OpenLink);
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl2.Appearance.ForeColor")));
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// pnlLicense
			// 
			resources.ApplyResources(this.pnlLicense, "pnlLicense");
			this.pnlLicense.BackColor = System.Drawing.Color.Transparent;
			this.pnlLicense.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLicense.Controls.Add(this.pictureEdit2);
			this.pnlLicense.Controls.Add(this.lblExpire);
			this.pnlLicense.Name = "pnlLicense";
			// 
			// pictureEdit2
			// 
			resources.ApplyResources(this.pictureEdit2, "pictureEdit2");
			this.pictureEdit2.Name = "pictureEdit2";
			this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEdit2.Properties.ZoomAccelerationFactor = 1D;
			// 
			// lblExpire
			// 
			this.lblExpire.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblExpire.Appearance.Font")));
			this.lblExpire.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblExpire.Appearance.ForeColor")));
			resources.ApplyResources(this.lblExpire, "lblExpire");
			this.lblExpire.Name = "lblExpire";
			// 
			// tlpKeyAndSiteMessage
			// 
			resources.ApplyResources(this.tlpKeyAndSiteMessage, "tlpKeyAndSiteMessage");
			this.tlpKeyAndSiteMessage.BackColor = System.Drawing.Color.White;
			this.tlpKeyAndSiteMessage.Controls.Add(this.labelControl4, 0, 1);
			this.tlpKeyAndSiteMessage.Controls.Add(this.edtSiteMessage, 0, 1);
			this.tlpKeyAndSiteMessage.Controls.Add(this.edtAuthKey, 1, 0);
			this.tlpKeyAndSiteMessage.Controls.Add(this.labelControl3, 0, 0);
			this.tlpKeyAndSiteMessage.Name = "tlpKeyAndSiteMessage";
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl4.Appearance.ForeColor")));
			resources.ApplyResources(this.labelControl4, "labelControl4");
			this.labelControl4.Name = "labelControl4";
			// 
			// edtSiteMessage
			// 
			resources.ApplyResources(this.edtSiteMessage, "edtSiteMessage");
			this.edtSiteMessage.Name = "edtSiteMessage";
			this.edtSiteMessage.EditValueChanged += new System.EventHandler(this.edtSiteMessage_EditValueChanged);
			// 
			// edtAuthKey
			// 
			resources.ApplyResources(this.edtAuthKey, "edtAuthKey");
			this.edtAuthKey.Name = "edtAuthKey";
			this.edtAuthKey.EditValueChanged += new System.EventHandler(this.edtAuthKey_EditValueChanged);
			this.edtAuthKey.Enter += new System.EventHandler(this.edtAuthKey_Enter);
			this.edtAuthKey.Leave += new System.EventHandler(this.edtAuthKey_Leave);
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl3.Appearance.ForeColor")));
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// tlpLicensing
			// 
			resources.ApplyResources(this.tlpLicensing, "tlpLicensing");
			this.tlpLicensing.Controls.Add(this.btnClose, 0, 2);
			this.tlpLicensing.Controls.Add(this.basePanel3, 0, 1);
			this.tlpLicensing.Controls.Add(this.basePanel1, 0, 0);
			this.tlpLicensing.Name = "tlpLicensing";
			// 
			// frmLicensing
			// 
			this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("frmLicensing.Appearance.BackColor")));
			this.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("frmLicensing.Appearance.ForeColor")));
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseForeColor = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.tlpLicensing);
			this.Name = "frmLicensing";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmLicensing_Load);
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
			this.basePanel1.ResumeLayout(false);
			this.basePanel1.PerformLayout();
			this.tlpLicenseAgreement.ResumeLayout(false);
			this.tlpLicenseAgreement.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditLicense.Properties)).EndInit();
			this.basePanel3.ResumeLayout(false);
			this.basePanel3.PerformLayout();
			this.tlpLicenseDetails.ResumeLayout(false);
			this.tlpLicenseDetails.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridControlLicenseDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.devExpressGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			this.vsFlowLayoutPanel2.ResumeLayout(false);
			this.vsFlowLayoutPanel2.PerformLayout();
			this.vsFlowLayoutPanel1.ResumeLayout(false);
			this.vsFlowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditRetrieveLicense.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditExtendTrial.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HyperLinkEditPurchaseLicense.Properties)).EndInit();
			this.pnlLicense.ResumeLayout(false);
			this.pnlLicense.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
			this.tlpKeyAndSiteMessage.ResumeLayout(false);
			this.tlpKeyAndSiteMessage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtSiteMessage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAuthKey.Properties)).EndInit();
			this.tlpLicensing.ResumeLayout(false);
			this.tlpLicensing.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
