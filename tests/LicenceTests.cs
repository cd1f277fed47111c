/*
 * Checks the manager's licence state in a fresh TestWorld. Without a key the licence is
 * unlicensed, expired and not valid. A stored key is shown masked in the prompt with an error row,
 * and closing the prompt makes PromptLicense return false.
 */
using System.Linq;
using DevExpress.XtraEditors;
using Xunit;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class LicenceTests
	{
		[Fact]
		public void TheLicenceIsUnlicensedExpiredAndNotValid()
		{
			new TestWorld();
			LicenseInfo info = TConnectionManager.GetLicenseInfo();
			Assert.Equal(ProductVersion.Unlicensed, info.Version);
			Assert.True(info.Expired);
			Assert.False(TConnectionManager.ValidLicense());
		}

		[Fact]
		public void TheStoredKeyIsPromptedMaskedAndRefused()
		{
			new TestWorld();
			TConnectionManager.SetLicense("AAAA-BBBB-CCCC", "Site A", "TERM");
			Assert.Equal("AAAA-BBBB-CCCC", TConnectionManager.GetLicenseInfo().Key);

			// The result starts as true, so the false checked below can only come from
			// PromptLicense.
			bool result = true;
			using (FormDriver.For<frmLicensing>(form =>
			{
				Assert.Equal("*****BBBB-CCCC", FormDriver.Find<TextEdit>(form, "edtAuthKey").Text);
				Assert.Equal("Site A", FormDriver.Find<TextEdit>(form, "edtSiteMessage").Text);
				Assert.StartsWith(rsConnectionPoolCommon.ERROR + "|", LicensingDialogTests.Rows(form).Single());
				FormDriver.Find<SimpleButton>(form, "btnClose").PerformClick();
			}))
			{
				result = TConnectionManager.PromptLicense(string.Empty, string.Empty);
			}
			Assert.False(result);
		}
	}
}
