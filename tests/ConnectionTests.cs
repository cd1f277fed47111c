/*
 * Exercises the static connection manager and TConnUtil against a TestWorld that describes users,
 * a database and Oracle homes. The tests check the profile string format, the rows of the profile
 * table, saved passwords, the profile store file, reconnection after the pool is freed, sessions
 * and trace output. Most tests build a new TestWorld first. Several change a user or the database
 * and call Save before the next manager call, because a change only takes effect once saved.
 * FreeConnection and FreeConnectionPool differ: after the first the pool can still reconnect with
 * this run's password, after the second only a saved password reconnects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Data.Oracle;
using Xunit;
using ZenmeMex.Common.Business;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class ConnectionTests
	{
		/// <summary>
		/// NewConnection takes the profile and the table by ref. A table passed as null comes back
		/// filled, and the profile comes back with ProfileString and Vaild set.
		/// </summary>
		[Fact]
		public void NewConnectionStoresANamedProfileAndReturnsTheTable()
		{
			TestWorld world = new TestWorld();
			ConnectionProfile profile = world.Profile();
			DataTable table = null;

			Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref profile, ref table));

			// The profile string is "ConnectionProfile_" followed by login@host, e.g.
			// "ConnectionProfile_SCOTT@" plus the database name; LookupDisplay is the same text
			// without the prefix.
			Assert.Equal("ConnectionProfile_SCOTT@" + world.Db, profile.ProfileString);
			Assert.True(profile.Vaild);
			// Single throws on a duplicate, so one new connection adds exactly one row for its
			// profile string.
			DataRow row = table.Rows.Cast<DataRow>().Single(r => (string)r["ProfileString"] == profile.ProfileString);
			Assert.Equal("SCOTT@" + world.Db, row["LookupDisplay"]);
			Assert.Equal("SCOTT", row["LoginName"]);
			Assert.Equal("NORMAL", row["ConnectAs"]);
		}

		[Fact]
		public void NewConnectionFailsWithTheMessageOfTheErrorCode()
		{
			TestWorld world = new TestWorld();
			ConnectionProfile wrong = world.Profile("SCOTT", "lion");
			// An already created table is passed here, unlike the null table in the first test.
			DataTable table = new DataTable();
			Assert.Equal(TConnectionManager.FAILED, TConnectionManager.NewConnection(ref wrong, ref table));
			Assert.False(wrong.Vaild);
			// A wrong password gives the ORA-01017 text behind a "Logon denied: " prefix, and
			// Vaild stays false.
			Assert.Equal("Logon denied: ORA-01017: invalid username/password for SCOTT", wrong.ErrorMessage);

			ConnectionProfile unknown = world.Profile();
			// Appending "_GONE" names a host the test world does not describe, so the failure is
			// ORA-12154 and not a logon error.
			unknown.Host = world.Db + "_GONE";
			Assert.Equal(TConnectionManager.FAILED, TConnectionManager.NewConnection(ref unknown, ref table));
			// Only the start of the message is checked, so the text after the error code can vary.
			Assert.StartsWith("Unable to connect to the database: ORA-12154", unknown.ErrorMessage);
		}

		[Fact]
		public void SavingThePasswordOfTheLiveConnection()
		{
			// DefaultUsers is extended rather than replaced, so the default user still connects
			// beside the second one.
			TestWorld world = new TestWorld(aUsers: TestWorld.DefaultUsers + "<User Name=\"ADAMS\" Password=\"wood\" Schema=\"ADAMS\" PlanTable=\"true\" Grants=\"\"/>");
			string scott = world.Connect();
			string adams = world.Connect("ADAMS", "wood");

			// Answering No leaves the second profile's password unsaved, and the call returns
			// false.
			using (FormDriver.AnswerMessageBox(DialogResult.No))
			{
				Assert.False(TConnectionManager.EnsureConnectionPasswordSaved(new[] { adams }, "Save", "Save the password?"));
			}
			using (FormDriver.AnswerMessageBox(DialogResult.Yes, f => Assert.Equal("Save", f.Text)))
			{
				// The profile string is passed lower-cased and still matches the first connection,
				// so the lookup ignores case.
				Assert.True(TConnectionManager.EnsureConnectionPasswordSaved(new[] { scott.ToLower() }, "Save", "Save the password?"));
			}

			DataTable table = null;
			TConnectionManager.RetrieveConnectionProfile(ref table);
			Assert.True((bool)table.Rows.Cast<DataRow>().Single(r => (string)r["ProfileString"] == scott)["SavePassword"]);
			Assert.False((bool)table.Rows.Cast<DataRow>().Single(r => (string)r["ProfileString"] == adams)["SavePassword"]);
			// Saving a password moves ConnProfileChgDateTime to the current time; the one-minute
			// window leaves room for the test's own run time.
			Assert.True(TConnectionManager.ConnProfileChgDateTime > DateTime.Now.AddMinutes(-1));
			// Everything saved: no question is asked.
			Assert.True(TConnectionManager.EnsureConnectionPasswordSaved(new[] { scott }, "Save", "Save the password?"));
		}

		[Fact]
		public void ProfilesAreListedRemovedAndReloaded()
		{
			// The second user holds the SYSDBA grant, so a SYSDBA connect can succeed.
			TestWorld world = new TestWorld(aUsers: TestWorld.DefaultUsers + "<User Name=\"ADAMS\" Password=\"wood\" Schema=\"ADAMS\" PlanTable=\"true\" Grants=\"SYSDBA\"/>");
			string scott = world.Connect();
			ConnectionProfile adams = world.Profile("ADAMS", "wood");
			adams.ConnectAs = OraConnectMode.SYSDBA;
			DataTable table = null;
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref adams, ref table));

			Assert.Equal(TConnectionManager.DONE, TConnectionManager.RetrieveConnectionProfile(ref table));
			DataRow row = table.Rows.Cast<DataRow>().Single(r => (string)r["ProfileString"] == adams.ProfileString);
			Assert.Equal("SYSDBA", row["ConnectAsDisplay"]);
			Assert.True(row["LastConnectionTime"] is DateTime);

			// Profiles are persisted in ConnPoolLib.store.xml in the test world's folder.
			string store = Path.Combine(world.Folder, "ConnPoolLib.store.xml");
			// FreeConnectionForApplicationExit comes before the read, so the copy taken here holds
			// both profiles from before the removal.
			TConnectionManager.FreeConnectionForApplicationExit();
			string saved = File.ReadAllText(store);
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.RemoveConnection(adams));
			TConnectionManager.RetrieveConnectionProfile(ref table);
			// After RemoveConnection, only the first profile remains for this world's database.
			Assert.Equal(new[] { scott }, ProfileStrings(table, world));

			// Writing the saved copy back and calling ReloadConnectionProfile brings the removed
			// profile back, so the manager re-reads the store file.
			File.WriteAllText(store, saved);
			TConnectionManager.ReloadConnectionProfile();
			TConnectionManager.RetrieveConnectionProfile(ref table);
			// Both sides are sorted because the order of the table's rows is not asserted.
			Assert.Equal(new[] { adams.ProfileString, scott }.OrderBy(p => p), ProfileStrings(table, world).OrderBy(p => p));
		}

		/// <summary>
		/// Keeps only profile strings ending in "@" plus this world's database, so rows for other
		/// databases do not affect the comparison.
		/// </summary>
		private static IEnumerable<string> ProfileStrings(DataTable aTable, TestWorld aWorld)
		{
			return aTable.Rows.Cast<DataRow>().Select(r => (string)r["ProfileString"]).Where(p => p.EndsWith("@" + aWorld.Db)).ToList();
		}

		[Fact]
		public void ASavedProfileIsCheckedAndConnectedAgain()
		{
			TestWorld world = new TestWorld();
			// aSavePin: true stores the password with the profile, which is what allows a
			// reconnect after the pool is freed.
			string profile = world.Connect(aSavePin: true);
			// The application exits: only the saved password can connect the profile again.
			TConnectionManager.FreeConnectionPool();
			Assert.Equal(TConnectionManager.FAILED, TConnectionManager.IsConnected(new[] { profile }));

			// With the check-profiles form refused, FormCheckProfile still succeeds, because the
			// saved password reconnects without the dialog.
			using (FormDriver.Refuse<frmCheckProfiles>())
			{
				Assert.True(TConnectionManager.FormCheckProfile(new[] { profile }));
			}
			Assert.True(TConnUtil.IsConnected(profile));

			// The array element is used without construction, because ConnectionProfile is a value
			// type.
			ConnectionProfile[] profiles = new ConnectionProfile[1];
			profiles[0].ProfileString = profile;
			DataTable table = null;
			string[] versions = new string[1];
			// CheckAndGetProfile fills versions index by index in step with profiles and sets
			// Vaild on each profile.
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.CheckAndGetProfile(ref profiles, ref table, ref versions));
			Assert.Equal("19.3.0.0.0", versions[0]);
			Assert.True(profiles[0].Vaild);
			Assert.True(TConnUtil.CheckConnection(profile, TBaseCommon.ProductModule.ProductModule_Inspector));
			// CheckConnection for a module records the module together with the full server
			// version in ModuleDBVerUsage.
			Assert.Contains(new ModuleVersionPair("ProductModule_Inspector", "19.3.0.0.0"), TConnectionManager.ModuleDBVerUsage.Keys);
			// A profile string is also accepted as the second argument, and an empty one returns
			// false.
			Assert.True(TConnUtil.CheckConnection(profile, profile));
			Assert.False(TConnUtil.CheckConnection(profile, ""));
		}

		[Fact]
		public void ProfilesConnectedOnSeveralThreadsAreAllRemembered()
		{
			// Spreads 200000 distinct names over Parallel.ForEach. Any name lost from the
			// connected set under concurrent Connected calls would remain after the Where filter.
			string[] profiles = Enumerable.Range(0, 200000).Select(i => "ConnectionProfile_THREAD" + i).ToArray();
			System.Threading.Tasks.Parallel.ForEach(profiles, TConnUtil.Connected);
			Assert.Empty(profiles.Where(p => !TConnUtil.IsConnectedAlready(p)));
		}

		[Fact]
		public void TheLoginInformationOfAProfile()
		{
			// The schema differs from the login name, so GetCurrentSchema is seen to return the
			// Schema attribute.
			TestWorld world = new TestWorld(aUsers: "<User Name=\"SCOTT\" Password=\"tiger\" Schema=\"SALES\" PlanTable=\"true\" Grants=\"\"/>");
			string profileString = world.Connect();

			ConnectionProfile profile = new ConnectionProfile();
			profile.ProfileString = profileString;
			// Only ProfileString is set beforehand; RequestLoginInfo fills in the login, host,
			// version and display text.
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.RequestLoginInfo(ref profile));
			Assert.Equal("SCOTT", profile.LoginName);
			Assert.Equal(world.Db, profile.Host);
			// OracleVersion is the major number only, and the module entry recorded below uses
			// "19" rather than the full version string that CheckConnection records.
			Assert.Equal(19, profile.OracleVersion);
			Assert.Equal("SCOTT@" + world.Db, profile.LookupDisplay);
			Assert.Equal("SALES", TConnectionManager.GetCurrentSchema(profileString));
			Assert.Equal("tiger", TConnectionManager.GetPassword(profileString));
			Assert.True(TConnectionManager.IsValidConnectionUserNameAndPassword(profileString, TBaseCommon.ProductModule.ProductModule_Inspector));
			Assert.Contains(new ModuleVersionPair("ProductModule_Inspector", "19"), TConnectionManager.ModuleDBVerUsage.Keys);
		}

		[Fact]
		public void AnOracleSessionIsOpenedWhileTheLoginHolds()
		{
			TestWorld world = new TestWorld(aUsers: "<User Name=\"SCOTT\" Password=\"tiger\" Schema=\"SALES\" PlanTable=\"true\" Grants=\"\"/>");
			string profile = world.Connect();
			List<string> log = new List<string>();
			// The listener is added to the global Trace.Listeners and removed in finally, so it
			// does not outlive this test even when an assert fails.
			TraceListener listener = new DelegateListener(log);
			Trace.Listeners.Add(listener);
			try
			{
				string schema;
				OracleConnection session;
				Assert.Equal(TConnectionManager.DONE, TConnectionManager.RequestOracleSession(profile, out schema, out session));
				Assert.Equal("SALES", schema);
				// The session comes back open and the caller owns it, so the test closes it.
				Assert.Equal(ConnectionState.Open, session.State);
				Assert.DoesNotContain(log, l => l.Contains("Exception"));
				session.Close();

				// After the saved password change, the next request returns FAILED and the
				// ORA-01017 error appears only in the trace output.
				world.User("SCOTT").SetAttributeValue("Password", "changed");
				world.Save();
				Assert.Equal(TConnectionManager.FAILED, TConnectionManager.RequestOracleSession(profile, out schema, out session));
				Assert.Contains(log, l => l.Contains("ORA-01017"));
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
		}

		/// <summary>
		/// Collects every trace message into the caller's list; Write and WriteLine are recorded
		/// the same way.
		/// </summary>
		private sealed class DelegateListener : TraceListener
		{
			private readonly List<string> FLog;

			public DelegateListener(List<string> aLog)
			{
				FLog = aLog;
			}

			public override void Write(string aMessage)
			{
				FLog.Add(aMessage);
			}

			public override void WriteLine(string aMessage)
			{
				FLog.Add(aMessage);
			}
		}

		[Fact]
		public void ReverseConnectionStringAndExaData()
		{
			TestWorld world = new TestWorld();
			ConnectionProfile sysdba = world.Profile();
			sysdba.ConnectAs = OraConnectMode.SYSDBA;
			DataTable table = null;
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref sysdba, ref table));

			// The reverse form is login@host followed by ", connect as  SYSDBA" with two spaces;
			// null gives an empty string.
			Assert.Equal("SCOTT@" + world.Db + ", connect as  SYSDBA", TConnUtil.ReverseConnectionString(sysdba.ProfileString));
			Assert.Equal(string.Empty, TConnUtil.ReverseConnectionString(null));
			string user = null, host = null;
			OraConnectMode mode = OraConnectMode.NORMAL;
			// This overload splits the profile string into user, host and mode through its ref
			// parameters.
			TConnectionManager.ReverseConnectionString(sysdba.ProfileString, ref user, ref host, ref mode);
			Assert.Equal(new object[] { "SCOTT", world.Db, OraConnectMode.SYSDBA }, new object[] { user, host, mode });
			Assert.False(TConnectionManager.IsConnectionExaData(sysdba.ProfileString));
			// The ExaData attribute on the database is read again after Save, so the same profile
			// now reports true.
			world.Database.SetAttributeValue("ExaData", "true");
			world.Save();
			Assert.True(TConnectionManager.IsConnectionExaData(sysdba.ProfileString));
		}

		[Fact]
		public void AChangedPasswordIsReportedWhenReconnecting()
		{
			TestWorld world = new TestWorld();
			string profile = world.Connect();
			List<ConnectionProfile> failed;
			// TestReconnections returns true when every profile reconnects, and lists the failures
			// through its out parameter.
			Assert.True(TConnectionManager.TestReconnections(out failed));

			world.User("SCOTT").SetAttributeValue("Password", "changed");
			world.Save();
			Assert.False(TConnectionManager.TestReconnections(out failed));
			// Only the profile whose password changed fails, and its ErrorMessage carries
			// ORA-01017.
			Assert.Equal(profile, failed.Single().ProfileString);
			Assert.Contains("ORA-01017", failed.Single().ErrorMessage);
		}

		[Fact]
		public void ThePoolIsFreedAndComesBack()
		{
			TestWorld world = new TestWorld();
			ConnectionProfile[] profiles = new ConnectionProfile[1];
			profiles[0].ProfileString = world.Connect();
			DataTable table = null;
			string[] versions = new string[1];
			// FreeConnection closes the connections; the pool still knows this run's password.
			TConnectionManager.FreeConnection();
			// ExecuteQueryCommand takes an XML command with the profile in CDATA and answers with
			// XML text whose Connected attribute is "FALSE" after FreeConnection.
			string reply = new TConnectionManager().ExecuteQueryCommand("<Command Name=\"IsConnected\" Type=\"Oracle\"><Connection><Profile><![CDATA[" + profiles[0].ProfileString + "]]></Profile></Connection></Command>");
			Assert.Contains("Connected=\"FALSE\"", reply);
			// The pool still knows the password from this run, so CheckAndGetProfile reconnects.
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.CheckAndGetProfile(ref profiles, ref table, ref versions));

			// Freeing the pool ends the application's run: a password that was not saved is needed again.
			TConnectionManager.FreeConnectionPool();
			// After FreeConnectionPool the unsaved password is gone, so the check fails and Vaild
			// is cleared.
			Assert.Equal(TConnectionManager.FAILED, TConnectionManager.CheckAndGetProfile(ref profiles, ref table, ref versions));
			Assert.False(profiles[0].Vaild);
		}
	}
}
