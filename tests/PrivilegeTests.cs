/*
 * Checks how TConnectionManager.GetPrivilege turns a database user's grants and database version
 * into a ConnectionPrivilege. The Privilege helper builds a fresh TestWorld whose single user
 * holds a chosen Grants list, connects that user through TestWorld.Connect, and looks up
 * privileges by the returned profile string. The tests compare the flags in the privilege groups
 * and the error reasons from rsConnectionPoolCommon. Some of those reasons span several lines,
 * naming each missing view or table after a newline and a tab.
 */
using System;
using System.Data;
using Xunit;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class PrivilegeTests
	{
		/// <summary>
		/// Space-separated grant names for the Grants attribute. Tests drop one entry with Replace
		/// on the name plus its trailing space, so every name except the last must stay followed by
		/// a space.
		/// </summary>
		private const string AllGrants = "SqlArea SqlText SqlTextWithNewLines OpenCursor AlterSystem SqlPlan ViewSession DBMSSql SqlPlanStatisticsAll AlterSession VBindCapture " +
			"Parameter MyStat StatName DictionaryAccessibility SelectAnyTable SelectAnyDictionary SelectAnyCatalogRole DbaUsers " +
			"CreateAnyOutline DropAnyOutline AlterAnyOutline OutlnPkg SelectOlHints UpdateOlHints DeleteOlHints SelectOlNodes UpdateOlNodes DeleteOlNodes SelectOl UpdateOl DeleteOl " +
			"VSQL AdminSQLManObj DBAPlanBaseline ManagementConfig DBADataFiles DBMSXPLAN DBMSSPM CreateTable OptUseSQLPlanBLs SysParam " +
			"DBAHistSnapshot DBAHistSqlText DBAHistSqlStat DBAHistWRControl DBAHistSQLSummary " +
			"QuestSCActionDim QuestSCClientInfoDim QuestSCModuleDim QuestSCSqlStatFact QuestSCSqlSyntaxDim QuestCtrlPyramidLevels QuestDbUserDim QuestInstanceDim QuestProgramDim QuestTimeDim " +
			"DATABASE INSTANCE STATLEVEL OPTION PRODUCTCOMPONENTVERSION SGAINFO NLSDATABASE NLSINSTANCE NLSSESSION ViewProcess " +
			"CreateSQLTranslationProfile AllSQLTranslationProfiles AllSQLTranslations DBMSSQLTranslator";

		/// <summary>
		/// Asserts that GetPrivilege returns true with an empty message, so callers only ever get a
		/// successful lookup. aGrants is concatenated into an XML attribute unescaped, so it must
		/// not hold a double quote or an ampersand.
		/// </summary>
		private static ConnectionPrivilege Privilege(string aVersion, string aGrants)
		{
			TestWorld world = new TestWorld(aVersion, "<User Name=\"SCOTT\" Password=\"tiger\" Schema=\"SCOTT\" PlanTable=\"true\" Grants=\"" + aGrants + "\"/>");
			string profile = world.Connect();
			string message;
			ConnectionPrivilege privilege;
			Assert.True(TConnectionManager.GetPrivilege(profile, out message, out privilege));
			Assert.Equal(string.Empty, message);
			return privilege;
		}

		[Fact]
		public void EveryGroupIsFilledFromTheGrants()
		{
			// With all grants on 19.3, flags from every privilege group are expected to be set,
			// including ones that several groups share, such as DBMSSql and SqlTextWithNewLines.
			ConnectionPrivilege granted = Privilege("19.3.0.0.0", AllGrants);

			Assert.True(granted.PrivInsp.SqlTextWithNewLines && granted.PrivInsp.OpenCursor && granted.PrivBaseline.VSysSqlTextWithNewLines);
			Assert.True(granted.PrivExec.SqlPlanStatisticsAll && granted.PrivExec.ViewBindCapture && granted.PrivBaseline.DBMSSql);
			Assert.True(granted.PrivRunTime.MyStat && granted.PrivIndex.AlterSession && granted.PrivAllModules.SelectAnyCatalogRole);
			// The expected Version and SubVersion are the first two dot-separated parts of the
			// version string: 19.3.0.0.0 gives 19 and 3.
			Assert.Equal(19, granted.PrivAllModules.Version);
			Assert.Equal(3, granted.PrivAllModules.SubVersion);
			Assert.True(granted.PrivOutline.DeleteOlNodes && granted.PrivBaseline.DBMSSPM && granted.PrivBaseline.VSysParam);
			Assert.True(granted.PrivUIA.RecommendIndex.bHaveAccess && granted.PrivUIA.AWR.bHaveAccess && granted.PrivUIA.AWRDBAHistWRControl);
			Assert.True(granted.PrivUIA.FoglightPA.bHaveAccess && granted.PrivUIA.PATime && granted.PrivUIA.PASCModule && granted.PrivUIA.SGA.bHaveAccess);
			Assert.True(granted.PrivAIM.NLSSession && granted.PrivAIM.Parameter && granted.PrivTraceSetup.ViewProcess);
			Assert.True(granted.PrivSQLTranslation.DBMSSQLTranslator);

			// With an empty Grants list no flag is set, and each UIA feature carries a reason for
			// its missing access.
			ConnectionPrivilege none = Privilege("19.3.0.0.0", "");
			Assert.False(none.PrivInsp.SqlArea || none.PrivAIM.Database || none.PrivTraceSetup.AlterSession || none.PrivSQLTranslation.AllSQLTranslations);
			Assert.Equal(rsConnectionPoolCommon.SystemViewSYSVSESSIONDoesNotExist, none.PrivUIA.RecommendIndex.ErrorReason);
			// Only these three DBA_HIST views are expected in the reason, in this order, although
			// DBAHistWRControl and DBAHistSQLSummary are also missing.
			Assert.Equal(rsConnectionPoolCommon.TheBelowAWRSystemViewSDoesNotExist + "\n\tSYS.DBA_HIST_SNAPSHOT\n\tSYS.DBA_HIST_SQLTEXT\n\tSYS.DBA_HIST_SQLSTAT", none.PrivUIA.AWR.ErrorReason);
			Assert.False(none.PrivUIA.FoglightPA.bHaveAccess);
			// ErrorReasonShort is one generic text, while ErrorReason lists all ten repository
			// tables by name.
			Assert.Equal(rsConnectionPoolCommon.ViewDoesNotExist, none.PrivUIA.FoglightPA.ErrorReasonShort);
			Assert.Equal(rsConnectionPoolCommon.TheBelowFoglightPARepositoryTableSDoesNotExist +
				"\n\tQUEST_SC_ACTION_DIM\n\tQUEST_SC_CLIENT_INFO_DIM\n\tQUEST_SC_MODULE_DIM\n\tQUEST_SC_SQL_STAT_FACT\n\tQUEST_SC_SQL_SYNTAX_DIM" +
				"\n\tQUEST_CTRL_PYRAMID_LEVELS\n\tQUEST_DB_USER_DIM\n\tQUEST_INSTANCE_DIM\n\tQUEST_PROGRAM_DIM\n\tQUEST_TIME_DIM", none.PrivUIA.FoglightPA.ErrorReason);
			Assert.Equal(rsConnectionPoolCommon.SystemViewSYSVSQLAREADoesNotExist, none.PrivUIA.SGA.ErrorReason);
		}

		[Fact]
		public void TheDatabaseVersionDecidesWhatIsSupported()
		{
			// On 8.0.6, index recommendation, AWR and SGA are refused for the version alone, even
			// with every grant present.
			ConnectionPrivilege v80 = Privilege("8.0.6.0.0", AllGrants);
			Assert.False(v80.PrivUIA.RecommendIndex.bHaveAccess);
			Assert.Equal(rsConnectionPoolCommon.CurrentDatabaseVersionDoesNotSupportIndexRecommendation, v80.PrivUIA.RecommendIndex.ErrorReason);
			Assert.Equal(rsConnectionPoolCommon.CurrentDatabaseVersionDoesNotSupportAWR, v80.PrivUIA.AWR.ErrorReason);
			Assert.Equal(rsConnectionPoolCommon.CurrentDatabaseVersionIsNotSupported, v80.PrivUIA.SGA.ErrorReason);

			// 8.1.7 is already new enough for index recommendation.
			Assert.True(Privilege("8.1.7.0.0", AllGrants).PrivUIA.RecommendIndex.bHaveAccess);

			// On 9.2, removing only SqlTextWithNewLines is enough to deny SGA, and the reason
			// names that view.
			ConnectionPrivilege v92 = Privilege("9.2.0.8.0", AllGrants.Replace("SqlTextWithNewLines ", ""));
			Assert.False(v92.PrivUIA.SGA.bHaveAccess);
			Assert.Equal(rsConnectionPoolCommon.SystemViewSYSVSQLTEXT_WITH_NEWLINESDoesNotExist, v92.PrivUIA.SGA.ErrorReason);

			// On 10.2 without DBAHistSqlStat, the AWR reason lists only that view, and the
			// snapshot flag stays set.
			ConnectionPrivilege v10 = Privilege("10.2.0.5.0", AllGrants.Replace("DBAHistSqlStat ", ""));
			Assert.False(v10.PrivUIA.AWR.bHaveAccess);
			Assert.Equal(rsConnectionPoolCommon.TheBelowAWRSystemViewSDoesNotExist + "\n\tSYS.DBA_HIST_SQLSTAT", v10.PrivUIA.AWR.ErrorReason);
			Assert.True(v10.PrivUIA.AWRDBAHistSnapshot);

			// With the grant present, the support boundary for translation profiles falls between
			// 12.0.1 and 12.1.0.2.
			Assert.False(Privilege("12.0.1.0.0", AllGrants).PrivSQLTranslation.CreateSQLTranslationProfile);
			Assert.True(Privilege("12.1.0.2.0", AllGrants).PrivSQLTranslation.CreateSQLTranslationProfile);
		}

		[Fact]
		public void AFailedLoginGivesFalseAndTheMessage()
		{
			// SCOTT first connects with the right password. Changing the password in the saved
			// world file then makes the stored profile's login fail, so GetPrivilege returns false
			// and the Oracle error appears in the message.
			TestWorld world = new TestWorld();
			string profile = world.Connect();
			world.User("SCOTT").SetAttributeValue("Password", "changed");
			world.Save();

			string message;
			ConnectionPrivilege privilege;
			Assert.False(TConnectionManager.GetPrivilege(profile, out message, out privilege));
			Assert.Contains("ORA-01017", message);
		}
	}
}
