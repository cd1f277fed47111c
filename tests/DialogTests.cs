/*
 * Drives the create-plan-table, check-profiles and licensing dialogs through FormDriver.
 * FormDriver.For runs a lambda against the form when it appears while the manager call inside the
 * using block waits on it. The tests check which return code each button leads to (DONE, CANCEL or
 * FAILED) and what the dialogs show, mask and restore.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;
using ZenmeMex.Common.Business;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class DialogTests
	{
		[Fact]
		public void AMissingPlanTableIsCreatedAfterAsking()
		{
			// Three users without a plan table let each NewConnection meet the create-plan-table
			// question afresh.
			TestWorld world = new TestWorld(aUsers:
				"<User Name=\"SCOTT\" Password=\"tiger\" PlanTable=\"false\" Grants=\"\"/>" +
				"<User Name=\"ADAMS\" Password=\"wood\" PlanTable=\"false\" Grants=\"\"/>" +
				"<User Name=\"HR\" Password=\"hr\" PlanTable=\"false\" Grants=\"\"/>");
			DataTable table = new DataTable();
			ConnectionProfile scott = world.Profile();
			// The form shows the default USERS tablespace; the lambda switches it to TOOLS and
			// presses OK, after which NewConnection returns DONE.
			using (FormDriver.For<frmCreatePlanTable>(form =>
			{
				Assert.Equal(rsConnectionPoolCommon.CreatePlanTable_Description, FormDriver.Find<LabelControl>(form, "lblDescription").Text);
				Assert.Equal("PLAN_TABLE", FormDriver.Find<LabelControl>(form, "lblTableName").Text);
				Assert.Contains("PLAN_TABLE", FormDriver.Find<TextBox>(form, "txtScript").Text);
				Assert.Equal("USERS", form.TableSpace);
				FormDriver.Find<ComboBox>(form, "cbTablespace").SelectedItem = "TOOLS";
				FormDriver.Find<SimpleButton>(form, "btnOK").PerformClick();
			}))
			{
				Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref scott, ref table));
			}
			// The same user connects again without the question, because the plan table now
			// exists.
			ConnectionProfile again = world.Profile();
			using (FormDriver.Refuse<frmCreatePlanTable>())
			{
				Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref again, ref table));
			}

			ConnectionProfile adams = world.Profile("ADAMS", "wood");
			using (FormDriver.For<frmCreatePlanTable>(form => FormDriver.Find<SimpleButton>(form, "btnCancel").PerformClick()))
			{
				// Cancel on the question makes NewConnection return CANCEL rather than FAILED.
				Assert.Equal(TConnectionManager.CANCEL, TConnectionManager.NewConnection(ref adams, ref table));
			}

			ConnectionProfile hr = world.Profile("HR", "hr");
			// The USERS tablespace is removed and saved before OK is pressed, so creating the
			// table fails and NewConnection returns FAILED with a message naming USERS.
			using (FormDriver.For<frmCreatePlanTable>(form =>
			{
				// The tablespace is dropped while the question is open.
				world.Database.Elements("TableSpace").First(t => t.Value == "USERS").Remove();
				world.Save();
				FormDriver.Find<SimpleButton>(form, "btnOK").PerformClick();
			}))
			{
				Assert.Equal(TConnectionManager.FAILED, TConnectionManager.NewConnection(ref hr, ref table));
			}
			Assert.Contains("USERS", hr.ErrorMessage);
		}

		[Fact]
		public void AFailedProfileIsCheckedAgainWithTheTypedPin()
		{
			TestWorld world = new TestWorld();
			string profile = world.Connect();
			// The application exits: no connection is live and the password was not saved.
			TConnectionManager.FreeConnectionPool();
			string[] list = new[] { profile };

			using (FormDriver.For<frmCheckProfiles>(form =>
			{
				Assert.Equal("SCOTT@" + world.Db, FormDriver.Find<LabelControl>(form, "lblDisplay0").Text);
				// The message label is cleared first, so the check below proves the wrong pin
				// wrote the error again.
				FormDriver.Find<LabelControl>(form, "lblMessage0").Text = string.Empty;
				FormDriver.Find<TextEdit>(form, "edtPin0").Text = "lion";
				FormDriver.Find<SimpleButton>(form, "btnOK").PerformClick();
				// A wrong pin keeps the form open with the logon error on that profile's row;
				// Cancel then makes IsConnectionProfileValid return CANCEL.
				Assert.True(form.Visible);
				Assert.Equal("Logon denied: ORA-01017: invalid username/password for SCOTT", FormDriver.Find<LabelControl>(form, "lblMessage0").Text);
				FormDriver.Find<SimpleButton>(form, "btnCancel").PerformClick();
			}))
			{
				Assert.Equal(TConnectionManager.CANCEL, TConnectionManager.IsConnectionProfileValid(list, TBaseCommon.ProductModule.ProductModule_None));
			}

			using (FormDriver.For<frmCheckProfiles>(form =>
			{
				// The right pin gives DONE and leaves the profile connected.
				FormDriver.Find<TextEdit>(form, "edtPin0").Text = "tiger";
				FormDriver.Find<SimpleButton>(form, "btnOK").PerformClick();
			}))
			{
				Assert.Equal(TConnectionManager.DONE, TConnectionManager.IsConnectionProfileValid(list, TBaseCommon.ProductModule.ProductModule_None));
			}
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.IsConnected(list));
		}

		[Fact]
		public void TheLicenceDialogChangesAppliesAndCancelsAKey()
		{
			new TestWorld();
			// The form is shown and events are pumped so that focus changes run the masking of the
			// key.
			using (frmLicensing form = new frmLicensing("AAAA-BBBB-CCCC", "Site A", false, "en"))
			{
				form.Show();
				Application.DoEvents();
				form.ShowLicenseDetails(LicensingDialogTests.TermKey());
				List<string> rows = LicensingDialogTests.Rows(form);
				LabelControl expire = FormDriver.Find<LabelControl>(form, "lblExpire");
				string expiry = expire.Text;
				TextEdit key = FormDriver.Find<TextEdit>(form, "edtAuthKey");
				TextEdit site = FormDriver.Find<TextEdit>(form, "edtSiteMessage");
				SimpleButton apply = FormDriver.Find<SimpleButton>(form, "btnApply");
				// The key and site fields stay disabled until Change License is pressed, which
				// also empties them.
				Assert.False(key.Enabled || site.Enabled);

				FormDriver.Find<SimpleButton>(form, "btnChangeLicense").PerformClick();
				Assert.True(key.Enabled && site.Enabled);
				Assert.Equal(string.Empty, site.Text);
				Assert.Equal(string.Empty, key.Text);
				// A key of only spaces keeps Apply disabled.
				key.Text = "   ";
				Assert.False(apply.Enabled);
				key.Text = "NEW1-NEW2-NEW3";
				Assert.True(apply.Enabled);
				site.Focus();
				// Leaving the key field masks its first group, e.g. "NEW1-NEW2-NEW3" shows as
				// "*****NEW2-NEW3"; focusing it again shows the full key.
				Assert.Equal("*****NEW2-NEW3", key.Text);
				key.Focus();
				Assert.Equal("NEW1-NEW2-NEW3", key.Text);
				site.Focus();

				apply.PerformClick();
				// Applying an invalid key replaces every grid row with one error row and clears
				// ValidLicenseKey.
				Assert.Equal(rsConnectionPoolCommon.ERROR + "|The license key \"NEW1-NEW2-NEW3\" is not valid.", LicensingDialogTests.Rows(form).Single());
				Assert.False(form.ValidLicenseKey);

				// Cancel restores the masked old key, the site text, the expiry label and the rows
				// captured before the change, and disables the key field again.
				FormDriver.Find<SimpleButton>(form, "btnCancel").PerformClick();
				Assert.Equal("*****BBBB-CCCC", key.Text);
				Assert.Equal("Site A", site.Text);
				Assert.Equal(expiry, expire.Text);
				Assert.Equal(rows, LicensingDialogTests.Rows(form));
				Assert.False(key.Enabled);
			}
		}
	}
}
