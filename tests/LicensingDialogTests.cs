/*
 * Checks how frmLicensing turns a LicenseDetails into grid rows, an expiry label and
 * ValidLicenseKey, for a term key, an expired key and a key with an error. TermKey and Rows are
 * shared with the dialog tests in DialogTests and LicenceTests.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using Xunit;
using ZenmeMex.Common;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class LicensingDialogTests
	{
		/// <summary>
		/// Builds a TERM licence with fixed field values and the trial box on, so each test changes
		/// only the fields it is about.
		/// </summary>
		internal static LicenseDetails TermKey()
		{
			LicenseDetails details = new LicenseDetails();
			details.KeyType = "TERM";
			details.LicenseNumber = "LN-4711";
			details.ProductName = "Developer Edition";
			details.Quantity = "1500";
			details.QuantityType = "EnterpriseUnlimitedCPU";
			details.Options = "Tuning";
			details.ExpirationDate = "2027-01-31";
			details.ShowTrialBox = true;
			details.TrialBoxMsgType = "TERMWillExpireDays";
			details.TrialBoxMsg = "12";
			return details;
		}

		/// <summary>
		/// Reads the grid's data source rather than its painted cells and renders each row as
		/// "Name|Value".
		/// </summary>
		internal static List<string> Rows(frmLicensing aForm)
		{
			DevExpressGridControl grid = FormDriver.Find<DevExpressGridControl>(aForm, "GridControlLicenseDetails");
			return ((IEnumerable<TShowLicenseDetails>)grid.DataSource).Select(r => r.Name + "|" + r.Value).ToList();
		}

		[Fact]
		public void TermKeyShowsItsRowsAndTheExpiryWarning()
		{
			using (frmLicensing form = new frmLicensing("AAAA-BBBB-CCCC", "Site", false, "en"))
			{
				form.ShowLicenseDetails(TermKey());

				// QuantityType EnterpriseUnlimitedCPU is shown as "Unlimited CPUs" instead of the
				// quantity 1500, and the trial box fields produce no row.
				Assert.Equal(new[]
				{
					rsConnectionPoolCommon.KEYTYPE + "|TERM",
					rsConnectionPoolCommon.LICENSE_NUMBER + "|LN-4711",
					rsConnectionPoolCommon.EDITION + "|Developer Edition",
					rsConnectionPoolCommon.QUANTITY + "|Unlimited CPUs",
					rsConnectionPoolCommon.OPTIONS + "|Tuning",
					rsConnectionPoolCommon.EXPIRATION_DATE + "|2027-01-31",
				}, Rows(form));
				LabelControl expire = FormDriver.Find<LabelControl>(form, "lblExpire");
				// Message type TERMWillExpireDays with message "12" gives the expiry sentence with
				// the padded day count, drawn in the normal window text colour.
				Assert.Equal("Your term license contract will expire in   12 days", expire.Text);
				Assert.Equal(SystemColors.WindowText, expire.ForeColor);
				Assert.True(form.ValidLicenseKey);
			}
		}

		[Fact]
		public void ExpiredKeyIsShownInRedAndIsNotValid()
		{
			LicenseDetails details = TermKey();
			// An expired key with message type EnterpriseTERMExpired turns the label red, replaces
			// the key type row and makes the key invalid.
			details.TrialBoxMsgType = "EnterpriseTERMExpired";
			details.Expired = true;
			using (frmLicensing form = new frmLicensing("AAAA-BBBB-CCCC", "Site", false, "en"))
			{
				form.ShowLicenseDetails(details);

				LabelControl expire = FormDriver.Find<LabelControl>(form, "lblExpire");
				Assert.Equal("Latest connection is not authorized", expire.Text);
				Assert.Equal(Color.Red, expire.ForeColor);
				Assert.Equal(rsConnectionPoolCommon.KEYTYPE + "|Latest connection is not authorized", Rows(form)[0]);
				Assert.False(form.ValidLicenseKey);
			}
		}

		[Fact]
		public void AnErrorReplacesEveryRowAndMakesTheKeyInvalid()
		{
			LicenseDetails details = TermKey();
			details.ShowTrialBox = false;
			details.ErrMsg = "The key is not valid.";
			using (frmLicensing form = new frmLicensing("AAAA-BBBB-CCCC", "Site", false, "en"))
			{
				form.ShowLicenseDetails(details);
				// Showing the details twice still leaves a single error row, so each call replaces
				// the rows rather than appending to them.
				form.ShowLicenseDetails(details);

				Assert.Equal(new[] { rsConnectionPoolCommon.ERROR + "|The key is not valid." }, Rows(form));
				DevExpress.XtraGrid.Views.Grid.GridView view = FormDriver.Find<DevExpressGridControl>(form, "GridControlLicenseDetails").MainView as DevExpress.XtraGrid.Views.Grid.GridView;
				// In the error layout the name column is hidden and the value column is widened to
				// the asserted width.
				Assert.False(view.Columns[0].Visible);
				Assert.Equal(471, view.Columns[1].Width);
				Assert.False(form.ValidLicenseKey);
			}
		}
	}
}
