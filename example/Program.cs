/*
 * Drives TConnectionManager from a console. NewConnection writes back the ProfileString that the
 * later validity check and session request pass in, so NewConnection has to come first. Each call
 * returns an int code, which Name turns into text. FreeConnectionPool is called last, after the
 * opened session has been closed.
 */
using System;
using System.Data;
using Devart.Data.Oracle;
using ZenmeMex.Common.Business;
using ZenmeMex.Oracle.ConnectionPoolWrapper;

namespace Example
{
	/// <summary>
	/// Plays the main application: connects a profile through the connection manager, lists and
	/// checks it, opens a session, then tries a wrong password.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static int Main()
		{
			ConnectionProfile profile = new ConnectionProfile();
			profile.LoginName = "SCOTT";
			profile.Pin = "tiger";
			profile.Host = "ORCL";
			profile.ConnectMethod = OraConnectMethod.TNS;
			profile.ConnectAs = OraConnectMode.NORMAL;
			DataTable table = null;
			// The profile and the table go in by ref, with the table still null. The code below
			// reads profile.ProfileString and table.Rows, so it relies on this call to fill both.
			int result = TConnectionManager.NewConnection(ref profile, ref table);
			Console.WriteLine("NewConnection: {0} profile {1}", Name(result), profile.ProfileString);

			// Refills the table with the stored profiles. Rows are read by column name, so
			// ProfileString, LookupDisplay and SavePassword must be columns of it.
			TConnectionManager.RetrieveConnectionProfile(ref table);
			foreach (DataRow row in table.Rows)
			{
				Console.WriteLine("Profile: {0}  display \"{1}\"  saved password {2}", row["ProfileString"], row["LookupDisplay"], row["SavePassword"]);
			}

			result = TConnectionManager.IsConnectionProfileValid(new[] { profile.ProfileString }, TBaseCommon.ProductModule.ProductModule_None);
			Console.WriteLine("IsConnectionProfileValid: {0}", Name(result));

			string schema;
			OracleConnection session;
			result = TConnectionManager.RequestOracleSession(profile.ProfileString, out schema, out session);
			// The session can come back null, so its state is printed only when there is one.
			Console.WriteLine("RequestOracleSession: {0} schema {1} state {2}", Name(result), schema, session == null ? "none" : session.State.ToString());
			if (session != null)
			{
				session.Close();
			}

			ConnectionProfile wrong = new ConnectionProfile();
			wrong.LoginName = "SCOTT";
			wrong.Pin = "lion";
			wrong.Host = "ORCL";
			wrong.ConnectMethod = OraConnectMethod.TNS;
			DataTable wrongTable = new DataTable();
			result = TConnectionManager.NewConnection(ref wrong, ref wrongTable);
			Console.WriteLine("NewConnection with a wrong password: {0} \"{1}\"", Name(result), wrong.ErrorMessage);

			TConnectionManager.FreeConnectionPool();
			return 0;
		}

		private static string Name(int aResult)
		{
			// Any code other than DONE or CANCEL is reported as FAILED.
			return aResult == TConnectionManager.DONE ? "DONE" : aResult == TConnectionManager.CANCEL ? "CANCEL" : "FAILED";
		}
	}
}
