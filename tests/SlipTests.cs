/*
 * Checks the display text that TConnectionManager builds for a stored profile, and the per-profile
 * errors reported when several profiles are checked at once. Display sets up a profile for one
 * connect method and mode, registers it with NewConnection, and reads it back through
 * RequestLoginInfo from the profile string alone. It also asserts that the table NewConnection
 * filled shows the same text.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	/// <summary>
	/// Display texts and the failed node's error code.
	/// </summary>
	public class SlipTests
	{
		/// <summary>
		/// DirectHost and Port are set for every method. The switch fills only the fields that
		/// method needs; for LDAP, Host stays the TNS alias from TestWorld.Profile.
		/// </summary>
		private static string Display(TestWorld aWorld, OraConnectMethod aMethod, OraConnectMode aMode)
		{
			ConnectionProfile profile = aWorld.Profile();
			profile.ConnectMethod = aMethod;
			profile.ConnectAs = aMode;
			profile.DirectHost = "localhost";
			profile.Port = "1521";
			switch (aMethod)
			{
				case OraConnectMethod.DIRECT:
					profile.ServiceName = aWorld.Db;
					profile.Host = "localhost:1521/" + aWorld.Db;
					break;
				case OraConnectMethod.DIRECTSID:
					profile.SID = aWorld.Db;
					profile.Host = "localhost:1521:" + aWorld.Db;
					break;
				case OraConnectMethod.LDAP:
					profile.LDAPDesc = "cn=OracleContext";
					break;
			}
			DataTable table = null;
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref profile, ref table));
			// A fresh profile holding only the profile string, so LookupDisplay comes from what
			// the manager stored rather than from the object just connected.
			ConnectionProfile info = new ConnectionProfile();
			info.ProfileString = profile.ProfileString;
			TConnectionManager.RequestLoginInfo(ref info);
			// Single requires exactly one table row with this profile string.
			Assert.Equal(info.LookupDisplay, table.Rows.Cast<DataRow>().Single(r => (string)r["ProfileString"] == profile.ProfileString)["LookupDisplay"]);
			return info.LookupDisplay;
		}

		[Fact]
		public void EveryConnectMethodHasItsDisplayText()
		{
			TestWorld world = new TestWorld();
			string db = world.Db;
			// The SYSDBA texts contain two spaces after "connect as". The SID form adds the port
			// in a [PIN=...] tag, and the LDAP descriptor appears only in the SYSDBA text.
			Assert.Equal("SCOTT@localhost:1521/" + db + " [using Direct TNS][Service Name:" + db + "]", Display(world, OraConnectMethod.DIRECT, OraConnectMode.NORMAL));
			Assert.Equal("SCOTT@localhost:1521/" + db + ", connect as  SYSDBA [using Direct TNS][Service Name:" + db + "]", Display(world, OraConnectMethod.DIRECT, OraConnectMode.SYSDBA));
			Assert.Equal("SCOTT@localhost:1521:" + db + " [using Direct TNS][SID=" + db + "][PIN=1521]", Display(world, OraConnectMethod.DIRECTSID, OraConnectMode.NORMAL));
			Assert.Equal("SCOTT@localhost:1521:" + db + ", connect as  SYSDBA [using Direct TNS][SID=" + db + "][PIN=1521]", Display(world, OraConnectMethod.DIRECTSID, OraConnectMode.SYSDBA));
			Assert.Equal("SCOTT@" + db + " [using LDAP TNS]", Display(world, OraConnectMethod.LDAP, OraConnectMode.NORMAL));
			Assert.Equal("SCOTT@" + db + ", connect as  SYSDBA [cn=OracleContext] [using LDAP TNS]", Display(world, OraConnectMethod.LDAP, OraConnectMode.SYSDBA));
		}

		[Fact]
		public void EachFailedProfileGetsItsOwnErrorCode()
		{
			TestWorld world = new TestWorld(aUsers: TestWorld.DefaultUsers + "<User Name=\"ADAMS\" Password=\"wood\" Schema=\"ADAMS\" PlanTable=\"true\" Grants=\"\"/>");
			// The elements are assigned without new, so ConnectionProfile is a value type here;
			// each element starts at its default and gets only a profile string.
			ConnectionProfile[] profiles = new ConnectionProfile[2];
			profiles[0].ProfileString = world.Connect();
			profiles[1].ProfileString = world.Connect("ADAMS", "wood");
			// This call comes before ADAMS's password changes in the world file, and the check
			// below then reports that login as failed.
			TConnectionManager.FreeConnection();
			world.User("ADAMS").SetAttributeValue("Password", "changed");
			world.Save();

			DataTable table = null;
			string[] versions = new string[2];
			// One failed profile out of two makes the whole call return FAILED, while the other
			// profile is still marked valid.
			Assert.Equal(TConnectionManager.FAILED, TConnectionManager.CheckAndGetProfile(ref profiles, ref table, ref versions));

			Assert.True(profiles[0].Vaild);
			Assert.Equal(string.Empty, profiles[0].ErrorMessage);
			Assert.False(profiles[1].Vaild);
			Assert.Equal("Logon denied: ORA-01017: invalid username/password for ADAMS", profiles[1].ErrorMessage);
			// The table is expected to hold a single row, carrying the same message as the failed
			// profile.
			Assert.Equal(profiles[1].ErrorMessage, table.Rows.Cast<DataRow>().Single()["ErrorMessage"]);
		}
	}
}
