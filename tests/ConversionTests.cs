/*
 * Checks text-to-enum conversions. Connect-mode parsing is exact and case-sensitive and throws on
 * any other text, while the licence parsers never throw and fall back to a default member.
 */
using System;
using Xunit;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class ConversionTests
	{
		[Fact]
		public void ConnectModeTextsRoundTripAndAnUnknownModeIsRefused()
		{
			Assert.Equal(OraConnectMode.SYSOPER, ConnectionProfile.ParseConnectMode("SYSOPER"));
			// Lower-case "sysdba" is refused with a plain Exception that carries the resource
			// message.
			Exception error = Assert.Throws<Exception>(() => ConnectionProfile.ParseConnectMode("sysdba"));
			Assert.Equal(rsConnectionPoolCommon.Error_StringToOraConnectMode, error.Message);

			Assert.Equal("SYSDBA", ConnectionProfile.ConnectModeToDisplayString(OraConnectMode.SYSDBA));
			// Both display helpers return an empty string for anything they do not know: the
			// numeric mode 7 and the mixed-case "Normal".
			Assert.Equal(string.Empty, ConnectionProfile.ConnectModeToDisplayString((OraConnectMode)7));
			Assert.Equal("NORMAL", ConnectionProfile.ConnectModeStringToDisplayString("NORMAL"));
			Assert.Equal(string.Empty, ConnectionProfile.ConnectModeStringToDisplayString("Normal"));
		}

		[Fact]
		public void LicenceTextsParseExactlyAndFallBackOnAnythingElse()
		{
			Assert.Equal(TrialMsgType.EnterpriseTERMWillExpireDays, LicenseDetails.ParseTrialMsgType("EnterpriseTERMWillExpireDays"));
			// Texts that do not match, in lower case, or null all give TrialWillExpireDays;
			// likewise "Perpetual" gives Trial and "Seats" gives Seat below.
			Assert.Equal(TrialMsgType.TrialWillExpireDays, LicenseDetails.ParseTrialMsgType("termexpired"));
			Assert.Equal(TrialMsgType.TrialWillExpireDays, LicenseDetails.ParseTrialMsgType(null));

			Assert.Equal(LicenseKeyType.Invalid, LicenseDetails.ParseKeyType("Invalid"));
			Assert.Equal(LicenseKeyType.Trial, LicenseDetails.ParseKeyType("Perpetual"));

			Assert.Equal(QtyType.SiteUnlimitedConcurrentUser, LicenseDetails.ParseQuantityType("SiteUnlimitedConcurrentUser"));
			Assert.Equal(QtyType.Seat, LicenseDetails.ParseQuantityType("Seats"));
		}
	}
}
