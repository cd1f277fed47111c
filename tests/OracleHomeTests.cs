/*
 * Checks Oracle home handling against the homes in the test world's XML: listing, bin and PATH
 * checks, changing the current and default home, aliases and directory servers read from a home's
 * network files, extending and restoring PATH, and the home section of the support text. Tests
 * that change PATH or the world restore or save it before the manager reads it.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class OracleHomeTests
	{
		/// <summary>
		/// Adds a second, non-default home after the first one in the world's XML, and creates only
		/// the first home's bin folder, so only that bin exists.
		/// </summary>
		private static TestWorld TwoHomes()
		{
			TestWorld world = new TestWorld();
			world.Xml.Root.Element("OracleHome").AddAfterSelf(new XElement("OracleHome",
				new XAttribute("HomeName", "Home2"), new XAttribute("Home", "home2"), new XAttribute("SID", ""),
				new XAttribute("NLS_Lang", "GERMAN_GERMANY.WE8MSWIN1252"), new XAttribute("SQLPath", ""),
				new XAttribute("ClientVersion", "12.2.0.1.0"), new XAttribute("Default", "false")));
			world.Save();
			Directory.CreateDirectory(Path.Combine(world.Folder, "home1", "bin"));
			return world;
		}

		[Fact]
		public void HomesAreListedAndTheCurrentAndDefaultHomeChanged()
		{
			TestWorld world = TwoHomes();
			string path = Environment.GetEnvironmentVariable("PATH");
			// The first home's bin is put at the front of PATH, and the old PATH is restored in
			// finally, because PATH is process-wide.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(world.Folder, "home1", "bin") + Path.PathSeparator + path);
			bool enabled;
			OracleHome[] homes;
			try
			{
				Assert.True(TConnectionManager.GetOracleHome(out enabled, out homes));
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}

			Assert.Equal(new[] { "Home1", "Home2" }, homes.Select(h => h.HomeName));
			Assert.Equal(new[] { rsConnectionPoolCommon.EXISTS, rsConnectionPoolCommon.NOTEXISTS }, homes.Select(h => h.BinExist));
			Assert.Equal(new[] { rsConnectionPoolCommon.INPATH, rsConnectionPoolCommon.NOTINPATH }, homes.Select(h => h.BinInPath));
			Assert.Equal("GERMAN_GERMANY.WE8MSWIN1252", homes[1].NLS_Lang);
			Assert.True(homes[0].DefaultHome && homes[0].CurrentHome && homes[0].OracleDefault);

			// ModifyOracleHome with true moves both the current and the default marks to the
			// second home.
			TConnectionManager.ModifyOracleHome(homes[1].Home, true);
			TConnectionManager.GetOracleHome(out enabled, out homes);
			Assert.Equal(new[] { false, true }, homes.Select(h => h.CurrentHome));
			Assert.Equal(new[] { false, true }, homes.Select(h => h.DefaultHome));
		}

		[Fact]
		public void WithoutAnyHomeTheUserIsToldThereIsNoClient()
		{
			TestWorld world = new TestWorld();
			world.Xml.Root.Element("OracleHome").Remove();
			world.Save();
			// Without any home, HasValidOracleHome shows a message box, answered here with OK, and
			// returns false.
			using (FormDriver.AnswerMessageBox(System.Windows.Forms.DialogResult.OK))
			{
				Assert.False(TConnectionManager.HasValidOracleHome());
			}
		}

		[Fact]
		public void AliasesAndDirectoryServersComeFromTheHomesNetworkFiles()
		{
			TestWorld world = new TestWorld();
			string admin = Path.Combine(world.Folder, "home1", "network", "admin");
			File.AppendAllText(Path.Combine(admin, "tnsnames.ora"), "SALES.WORLD =\n  (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = db2)(PORT = 1521))\n    (CONNECT_DATA = (SID = SALES)))\n");
			File.WriteAllText(Path.Combine(admin, "ldap.ora"), "DIRECTORY_SERVERS = (ldap1:389:636, ldap2:389)\nDEFAULT_ADMIN_CONTEXT = \"dc=example\"\n");
			bool enabled;
			OracleHome[] homes;
			TConnectionManager.GetOracleHome(out enabled, out homes);

			string sqlNet, tnsNames;
			// Aliases come back in file order, the world's database first and then the appended
			// SALES.WORLD entry; tnsNames returns the file path.
			Assert.Equal(new[] { world.Db, "SALES.WORLD" }, TConnectionManager.GetOracleAlias(homes[0].Home, out sqlNet, out tnsNames));
			Assert.Equal(Path.Combine(admin, "tnsnames.ora"), tnsNames);
			// The DIRECTORY_SERVERS list is split at its commas and trimmed, and each entry keeps
			// its ports.
			Assert.Equal(new[] { "ldap1:389:636", "ldap2:389" }, TConnectionManager.GetOracleLDAP(homes[0].Home));
		}

		[Fact]
		public void TheEnvironmentPathIsExtendedAndRestored()
		{
			string path = Environment.GetEnvironmentVariable("PATH");
			Assert.Equal(path, TConnectionManager.SetEnvironment("/opt/ic"));
			// SetEnvironment returns the old PATH and puts the folder and its bin subfolder in
			// front, joined with ';' and a backslash.
			Assert.Equal("/opt/ic;/opt/ic\\bin;" + path, Environment.GetEnvironmentVariable("PATH"));
			TConnectionManager.ResetEnvironment(path);
			Assert.Equal(path, Environment.GetEnvironmentVariable("PATH"));
		}

		[Fact]
		public void TheSupportTextListsTheHomesAndTheCurrentHome()
		{
			TestWorld world = TwoHomes();
			world.Connect();
			TConnectionManager.GetSupportBundleOracleHomeInfo();

			// The text is read after connecting and gathering the home information, and is
			// expected to hold each home with its client version and the current home.
			string text = TConnectionManager.GetConnectedConnectionDescriptions();
			Assert.Contains("Connection Information", text);
			Assert.Contains("Home Name :Home1", text);
			Assert.Contains("Home Name :Home2" + Environment.NewLine + "Client Version :12.2.0.1.0", text);
			Assert.Matches("Current Oracle Home :.+", text);
		}
	}
}
