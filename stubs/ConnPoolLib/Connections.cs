// Stands in for the connection-pool library ConnPoolLib.dll: its connection commands (connecting, profiles, privileges,
// plan tables). Logins are checked against the world file's databases (OracleWorld.Logon).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Devart.Data.Oracle;
using ZenmeMex.Oracle.ConnectionPoolWrapper;

namespace ConnPoolLib.StandIn
{
	public static partial class ConnectionPool
	{
		private const string ProfilePrefix = "ConnectionProfile_";

		#region Connecting

		/// <summary>
		/// NewConnection, ChangeConnection, CheckConnection: one Connection per requested profile.
		/// </summary>
		private static XElement Connect(OracleWorld aWorld, XElement aRequest, string aCommand)
		{
			XElement reply = Reply("ReturnConnectionProfile");
			foreach (XElement connection in aRequest.Elements("Connection"))
			{
				string name = Value(connection, "Profile");
				Profile old = null;
				if (aCommand != "NewConnection" && (name.Length > 0 || aCommand == "CheckConnection"))
				{
					old = FStore.Find(name);
					if (old == null)
					{
						return Error("Unknown connection profile: " + name);
					}
				}

				Profile profile;
				if (aCommand == "CheckConnection")
				{
					profile = old.Clone();
					if (Attribute(connection, "Home").Length > 0)
					{
						profile.Home = Attribute(connection, "Home");
					}
					if (Flag(connection, "InstantClient"))
					{
						profile.InstantClient = true;
						profile.InstantClientPath = Value(connection, "InstantClientPath");
					}
					if (Flag(connection, "OverrideSavePin"))
					{
						profile.Save = Flag(connection, "Save");
					}
				}
				else
				{
					profile = FromRequest(aWorld, connection, old);
				}

				// The password: the request's, else this run's, else the saved one; each decrypted with the user it was
				// encrypted for.
				Profile previous = old ?? FStore.Find(profile.Name);
				string password = Value(connection, "Password");
				string entropyUser = EntropyUser(connection);
				if (password.Length == 0 && previous != null)
				{
					password = RunPassword(previous.Name) ?? previous.Password;
					entropyUser = previous.User;
				}
				string plain = Decrypt(entropyUser, password);
				LogonResult logon = Logon(aWorld, profile, plain);

				if (logon.Error == null)
				{
					if (password.Length > 0 && entropyUser != profile.User)
					{
						password = TConnectionManager.Encryption(profile.User, plain, true);
					}
					if (old != null && !string.Equals(old.Name, profile.Name, StringComparison.OrdinalIgnoreCase))
					{
						FStore.Profiles.Remove(old);
						FConnected.Remove(old.Name);
						FRunPasswords.Remove(old.Name);
					}
					profile.Password = profile.Save ? password : string.Empty;
					profile.LastConnectionTime = DateTime.Now;
					FStore.Put(profile);
					if (password.Length > 0)
					{
						FRunPasswords[profile.Name] = password;
					}
					FConnected.Add(profile.Name);
					if (profile.SaveHome && profile.Home.Length > 0)
					{
						FStore.DefaultHome = HomeFolder(aWorld, profile.Home);
					}
					FStore.Save();
				}
				else if (aCommand == "CheckConnection")
				{
					FConnected.Remove(profile.Name);
				}
				reply.Add(ConnectionReply(aWorld, profile, logon));
			}
			return reply;
		}

		/// <summary>
		/// A profile from a NewConnection/ChangeConnection request; ChangeConnection keeps the old server and home when
		/// the request leaves them empty.
		/// </summary>
		private static Profile FromRequest(OracleWorld aWorld, XElement aConnection, Profile aOld)
		{
			Profile profile = new Profile();
			profile.User = Value(aConnection, "User");
			if (profile.User.Length == 0)
			{
				profile.User = aOld != null ? aOld.User : EntropyUser(aConnection);
			}
			profile.Mode = ParseMode(Attribute(aConnection, "Mode")).ToString();
			profile.Method = ParseMethod(Attribute(aConnection, "Method")).ToString();
			profile.Host = Value(aConnection, "Host");
			profile.ServiceName = Value(aConnection, "ServiceName");
			profile.SID = Value(aConnection, "SID");
			profile.Port = Value(aConnection, "Port");
			profile.LDAP = Value(aConnection, "LDAP");
			profile.Server = LoginServer(profile, Value(aConnection, "Server"));
			if (profile.Server.Length == 0 && aOld != null)
			{
				profile.Server = aOld.Server;
			}
			profile.Home = Attribute(aConnection, "Home");
			if (profile.Home.Length == 0 && aOld != null)
			{
				profile.Home = aOld.Home;
			}
			profile.SaveHome = Flag(aConnection, "SaveHome");
			profile.Save = Flag(aConnection, "Save");
			profile.InstantClient = Flag(aConnection, "InstantClient");
			profile.InstantClientPath = Value(aConnection, "InstantClientPath");
			profile.LastConnectionTime = aOld == null ? null : aOld.LastConnectionTime;
			profile.Name = ProfilePrefix + profile.User + "@" + profile.Server;
			return profile;
		}

		/// <summary>
		/// The server to log in to: TNS and LDAP the alias; DIRECT Host:Port/ServiceName; DIRECTSID Host:Port:SID.
		/// </summary>
		private static string LoginServer(Profile aProfile, string aServer)
		{
			if (aProfile.Host.Length == 0 || (aProfile.Method != "DIRECT" && aProfile.Method != "DIRECTSID"))
			{
				return aServer;
			}
			string host = aProfile.Port.Length > 0 ? aProfile.Host + ":" + aProfile.Port : aProfile.Host;
			return aProfile.Method == "DIRECT" ? host + "/" + aProfile.ServiceName : host + ":" + aProfile.SID;
		}

		private static OraConnectMode ParseMode(string aMode)
		{
			OraConnectMode mode;
			return Enum.TryParse(aMode, true, out mode) && Enum.IsDefined(typeof(OraConnectMode), mode) ? mode : OraConnectMode.NORMAL;
		}

		private static OraConnectMethod ParseMethod(string aMethod)
		{
			OraConnectMethod method;
			return Enum.TryParse(aMethod, true, out method) && Enum.IsDefined(typeof(OraConnectMethod), method) ? method : OraConnectMethod.TNS;
		}

		/// <summary>
		/// The user the wrapper encrypted the request's password for: LoginName, else the user part of the profile name.
		/// </summary>
		private static string EntropyUser(XElement aConnection)
		{
			string user = Value(aConnection, "User");
			if (user.Length > 0)
			{
				return user;
			}
			string name = Value(aConnection, "Profile");
			int at = name.IndexOf('@');
			return at >= ProfilePrefix.Length ? name.Substring(ProfilePrefix.Length, at - ProfilePrefix.Length) : string.Empty;
		}

		/// <summary>
		/// A password as the wrapper encrypted it, decrypted; null when it cannot be decrypted.
		/// </summary>
		private static string Decrypt(string aUser, string aPassword)
		{
			if (string.IsNullOrEmpty(aPassword))
			{
				return string.Empty;
			}
			try
			{
				return TConnectionManager.Encryption(aUser, aPassword, false);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static string RunPassword(string aName)
		{
			string password;
			return aName != null && FRunPasswords.TryGetValue(aName, out password) ? password : null;
		}

		/// <summary>
		/// The password of this run, else the saved one, decrypted.
		/// </summary>
		private static string KnownPassword(Profile aProfile)
		{
			return Decrypt(aProfile.User, RunPassword(aProfile.Name) ?? aProfile.Password);
		}

		private static LogonResult Logon(OracleWorld aWorld, Profile aProfile, string aPassword)
		{
			OracleConnectMode mode = aProfile.Mode == "SYSDBA" ? OracleConnectMode.SysDba
				: aProfile.Mode == "SYSOPER" ? OracleConnectMode.SysOper : OracleConnectMode.Normal;
			// A password that cannot be decrypted matches none.
			return aWorld.Logon(aProfile.Server, ProfileHome(aWorld, aProfile), aProfile.User, aPassword ?? "\0", mode);
		}

		/// <summary>
		/// The profile's own home, else the current one (a folder).
		/// </summary>
		private static string ProfileHome(OracleWorld aWorld, Profile aProfile)
		{
			return aProfile.Home.Length > 0 ? HomeFolder(aWorld, aProfile.Home) : CurrentHome(aWorld);
		}

		/// <summary>
		/// The world's database and user of a profile, or null.
		/// </summary>
		private static XElement WorldUser(OracleWorld aWorld, Profile aProfile, out XElement aDatabase)
		{
			aDatabase = aWorld.FindDatabase(aProfile.Server, ProfileHome(aWorld, aProfile));
			if (aDatabase == null)
			{
				return null;
			}
			return OracleWorld.FindUser(aDatabase, aProfile.User.Length == 0 ? "EXTERNAL" : aProfile.User);
		}

		private static string Grants(XElement aUser)
		{
			return aUser == null ? string.Empty : (string)aUser.Attribute("Grants") ?? string.Empty;
		}

		/// <summary>
		/// The attributes every Connection reply starts with.
		/// </summary>
		private static object[] ProfileAttributes(OracleWorld aWorld, Profile aProfile, bool aSuccess, XElement aUser)
		{
			return new object[]
			{
				Bool("Success", aSuccess), new XAttribute("Mode", aProfile.Mode), new XAttribute("Method", aProfile.Method),
				new XAttribute("Home", ProfileHome(aWorld, aProfile)), Bool("DefaultHome", aProfile.SaveHome), Bool("Save", aProfile.Save),
				new XAttribute("Privileges", Grants(aUser)), Bool("InstantClient", aProfile.InstantClient)
			};
		}

		private static XElement ConnectionReply(OracleWorld aWorld, Profile aProfile, LogonResult aLogon)
		{
			bool success = aLogon.Error == null;
			XElement connection = new XElement("Connection", ProfileAttributes(aWorld, aProfile, success, success ? aLogon.User : null));
			XElement parameter = null;
			if (!success)
			{
				if (aLogon.Error.Code == 1017)
				{
					connection.Add(new XAttribute("ErrorCode", "InvalidLogon"));
					parameter = new XElement("Parameter", new XAttribute("parameterCode", "ORA01017"), CData(aProfile.User));
				}
				else
				{
					connection.Add(new XAttribute("ErrorCode", "ConnectFailed"));
					parameter = new XElement("Parameter", CData(aLogon.Error.Message));
				}
			}

			bool askPlanTable = success
				&& string.Equals((string)aLogon.User.Attribute("PlanTable"), "false", StringComparison.OrdinalIgnoreCase)
				&& !FStore.HasPlanTable((string)aLogon.Database.Attribute("Name"), aProfile.User)
				&& !string.Equals(ParameterValue(aWorld, "AskToCreatePlanTable"), "F", StringComparison.OrdinalIgnoreCase);
			if (askPlanTable)
			{
				connection.Add(Bool("AskToCreatePlanTable", true));
				FPlanTableProfile = aProfile.Name;
			}

			connection.Add(
				Text("Message", success ? string.Empty : aLogon.Error.Message),
				Text("User", aProfile.User),
				Text("Server", aProfile.Server),
				Text("Profile", aProfile.Name),
				Text("LDAP", aProfile.LDAP),
				Text("FullVer", success ? (string)aLogon.Database.Attribute("Version") : string.Empty));
			if (askPlanTable)
			{
				string tableName = ParameterValue(aWorld, "PlanTableName");
				connection.Add(
					Text("PlanTableName", tableName),
					Text("PlanTableScript", PlanTableScript(tableName)),
					new XElement("TableSpaces", aLogon.Database.Elements("TableSpace").Select(t => Text("TableSpace", t.Value.Trim()))));
			}
			connection.Add(parameter);
			return connection;
		}

		#endregion

		#region Profiles

		private static XElement IsConnected(XElement aRequest)
		{
			List<string> names = aRequest.Elements("Connection").Select(c => Value(c, "Profile")).ToList();
			List<string> notConnected = names.Where(n => !FConnected.Contains(n)).ToList();
			IEnumerable<string> servers = notConnected.Select(n =>
			{
				Profile profile = FStore.Find(n);
				return profile != null ? profile.Server : n.Substring(n.IndexOf('@') + 1);
			});
			return Reply("ReturnIsConnected", new XElement("Connection",
				Bool("Connected", names.Count > 0 && notConnected.Count == 0),
				Bool("SingleConnection", notConnected.Count <= 1),
				Text("Server", string.Join(", ", servers))));
		}

		private static XElement RequestConnectionProfile(OracleWorld aWorld)
		{
			XElement reply = Reply("ReturnConnectionProfile");
			foreach (Profile profile in FStore.Profiles)
			{
				XElement database;
				XElement user = WorldUser(aWorld, profile, out database);
				reply.Add(new XElement("Connection", ProfileAttributes(aWorld, profile, FConnected.Contains(profile.Name), user),
					Text("User", profile.User),
					Text("Server", profile.Server),
					Text("Profile", profile.Name),
					Text("Host", profile.Host),
					Text("ServiceName", profile.ServiceName),
					Text("SID", profile.SID),
					Text("Port", profile.Port),
					Text("Message", string.Empty),
					Text("LDAP", profile.LDAP),
					Text("InstantClientPath", profile.InstantClientPath),
					Text("LastConnectionTime", profile.LastConnectionTime.HasValue
						? profile.LastConnectionTime.Value.ToString("d/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty)));
			}
			return reply;
		}

		/// <summary>
		/// The stored profile a request's (first) Connection names; null when unknown.
		/// </summary>
		private static Profile RequestedProfile(XElement aRequest)
		{
			return FStore.Find(Value(aRequest.Element("Connection"), "Profile"));
		}

		private static XElement UnknownProfile(XElement aRequest)
		{
			return Error("Unknown connection profile: " + Value(aRequest.Element("Connection"), "Profile"));
		}

		private static XElement RequestConnectInformation(OracleWorld aWorld, XElement aRequest)
		{
			Profile profile = RequestedProfile(aRequest);
			if (profile == null)
			{
				return UnknownProfile(aRequest);
			}
			XElement database;
			XElement user = WorldUser(aWorld, profile, out database);
			string schema = user == null ? profile.User.ToUpperInvariant() : (string)user.Attribute("Schema") ?? ((string)user.Attribute("Name")).ToUpperInvariant();
			return Reply("ReturnConnectInformation", new XElement("Connection",
				new XAttribute("Mode", profile.Mode),
				new XAttribute("Method", profile.Method),
				new XAttribute("Home", ProfileHome(aWorld, profile)),
				Bool("DefaultHome", profile.SaveHome),
				Bool("InstantClient", profile.InstantClient),
				database == null ? null : new XAttribute("OracleVersion", VersionPart((string)database.Attribute("Version"), 0)),
				Bool("Save", profile.Save),
				Text("User", profile.User),
				Text("Password", RunPassword(profile.Name) ?? profile.Password),
				Text("Server", profile.Server),
				Text("CurrentSchema", schema),
				Text("Host", profile.Host),
				Text("ServiceName", profile.ServiceName),
				Text("SID", profile.SID),
				Text("Port", profile.Port),
				Text("LDAP", profile.LDAP),
				Text("InstantClientPath", profile.InstantClientPath)));
		}

		private static XElement RemoveConnection(XElement aRequest)
		{
			Profile profile = RequestedProfile(aRequest);
			if (profile == null)
			{
				return UnknownProfile(aRequest);
			}
			FStore.Profiles.Remove(profile);
			FConnected.Remove(profile.Name);
			FRunPasswords.Remove(profile.Name);
			FStore.Save();
			return Reply("ReturnRemoveConnection");
		}

		private static XElement ReverseConnectionString(XElement aRequest)
		{
			Profile profile = RequestedProfile(aRequest);
			if (profile == null)
			{
				return UnknownProfile(aRequest);
			}
			return Reply("ReturnConnectionString", new XElement("Connection",
				new XAttribute("Mode", profile.Mode), new XAttribute("Method", profile.Method),
				Text("User", profile.User), Text("Server", profile.Server)));
		}

		private static XElement IsExaData(OracleWorld aWorld, XElement aRequest)
		{
			Profile profile = RequestedProfile(aRequest);
			if (profile == null)
			{
				return UnknownProfile(aRequest);
			}
			XElement database = aWorld.FindDatabase(profile.Server, ProfileHome(aWorld, profile));
			bool exaData = database != null && OracleWorld.IsTrue(database.Attribute("ExaData"));
			return Reply("ReturnIsExaData", new XElement("Connection", new XAttribute("IsExaData", exaData ? "true" : "false")));
		}

		/// <summary>
		/// Logs each connected profile in again against the current world; a refused one is no longer connected.
		/// </summary>
		private static XElement TestReconnections(OracleWorld aWorld)
		{
			XElement reply = Reply("ReturnTestReconnections");
			foreach (Profile profile in FStore.Profiles.Where(p => FConnected.Contains(p.Name)).ToList())
			{
				LogonResult logon = Logon(aWorld, profile, KnownPassword(profile));
				if (logon.Error != null)
				{
					FConnected.Remove(profile.Name);
				}
				reply.Add(new XElement("Connection", Bool("Success", logon.Error == null),
					Text("Profile", profile.Name), Text("Message", logon.Error == null ? string.Empty : logon.Error.Message)));
			}
			return reply;
		}

		#endregion

		#region Privileges and plan tables

		/// <summary>
		/// The attributes GetPrivilege reads at root children 1 to 11, each TRUE when the user's Grants names it.
		/// </summary>
		private static readonly string[][] PrivilegeNodes =
		{
			new[] { "Inspector", "SqlArea", "SqlText", "SqlTextWithNewLines", "OpenCursor", "AlterSystem", "SqlPlan", "ViewSession" },
			new[] { "Execution", "DBMSSql", "SqlArea", "SqlPlanStatisticsAll", "ViewSession", "AlterSession", "VBindCapture" },
			new[] { "RunTime", "Parameter", "MyStat", "StatName" },
			new[] { "Index", "AlterSession" },
			new[] { "AllModules", "DictionaryAccessibility", "SelectAnyTable", "SelectAnyDictionary", "SelectAnyCatalogRole", "DbaUsers" },
			new[] { "Outline", "CreateAnyOutline", "DropAnyOutline", "AlterAnyOutline", "AlterSystem", "OutlnPkg", "SelectOlHints",
				"UpdateOlHints", "DeleteOlHints", "SelectOlNodes", "UpdateOlNodes", "DeleteOlNodes", "UpdateOl", "SelectOl", "DeleteOl" },
			new[] { "Baseline", "VSQL", "SqlArea", "AdminSQLManObj", "DBAPlanBaseline", "ManagementConfig", "DBADataFiles", "DBMSXPLAN",
				"DBMSSPM", "CreateTable", "OptUseSQLPlanBLs", "SysParam" },
			new[] { "UIA", "ViewSession", "DBAHistSnapshot", "DBAHistSqlText", "DBAHistSqlStat", "DBAHistWRControl", "DBAHistSQLSummary",
				"QuestSCActionDim", "QuestSCClientInfoDim", "QuestSCModuleDim", "QuestSCSqlStatFact", "QuestSCSqlSyntaxDim",
				"QuestCtrlPyramidLevels", "QuestDbUserDim", "QuestInstanceDim", "QuestProgramDim", "QuestTimeDim", "SqlArea" },
			new[] { "AIM", "DATABASE", "INSTANCE", "NLSDATABASE", "NLSINSTANCE", "NLSSESSION", "OPTION", "PRODUCTCOMPONENTVERSION",
				"SGAINFO", "STATLEVEL" },
			new[] { "TraceSetup", "AlterSession", "ViewSession", "ViewProcess" },
			new[] { "SQLTranslation", "CreateSQLTranslationProfile", "AllSQLTranslationProfiles", "AllSQLTranslations", "DBMSSQLTranslator" }
		};

		private static XElement GetPrivilege(OracleWorld aWorld, XElement aRequest)
		{
			Profile profile = RequestedProfile(aRequest);
			if (profile == null)
			{
				return UnknownProfile(aRequest);
			}
			LogonResult logon = Logon(aWorld, profile, KnownPassword(profile));
			if (logon.Error != null)
			{
				return Reply("ReturnGetPrivilege", new XElement("Connection", Bool("Success", false), Text("Message", logon.Error.Message)));
			}
			XElement reply = Reply("ReturnGetPrivilege", new XElement("Connection", Bool("Success", true), Text("Message", string.Empty)));
			string version = (string)logon.Database.Attribute("Version");
			foreach (string[] node in PrivilegeNodes)
			{
				XElement element = new XElement(node[0], node.Skip(1).Distinct().Select(a => Bool(a, OracleWorld.HasGrant(logon.User, a))));
				if (node[0] == "AllModules")
				{
					element.Add(new XAttribute("Version", VersionPart(version, 0)), new XAttribute("SubVersion", VersionPart(version, 1)));
				}
				reply.Add(element);
			}
			return reply;
		}

		/// <summary>
		/// A part of a dotted version ("19.3.0.0.0", 1 gives 3); 0 when missing.
		/// </summary>
		private static int VersionPart(string aVersion, int aIndex)
		{
			string[] parts = (aVersion ?? string.Empty).Split('.');
			int value;
			return aIndex < parts.Length && int.TryParse(parts[aIndex], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		private static XElement CreatePlanTable(OracleWorld aWorld, XElement aRequest)
		{
			Profile profile = Value(aRequest.Element("Connection"), "Profile").Length > 0 ? RequestedProfile(aRequest) : FStore.Find(FPlanTableProfile);
			if (profile == null)
			{
				return UnknownProfile(aRequest);
			}
			XElement connection = aRequest.Element("Connection");
			string tableSpace = Value(connection, "TableSpace").Trim();
			string tableName = Value(connection, "PlanTableName").Trim();
			XElement database = aWorld.FindDatabase(profile.Server, ProfileHome(aWorld, profile));
			string message = string.Empty;
			if (database == null)
			{
				message = "ORA-12154: TNS:could not resolve the connect identifier specified";
			}
			else if (!database.Elements("TableSpace").Any(t => string.Equals(t.Value.Trim(), tableSpace, StringComparison.OrdinalIgnoreCase)))
			{
				message = "ORA-00959: tablespace '" + tableSpace + "' does not exist";
			}
			else if (tableName.Length == 0)
			{
				message = "ORA-00903: invalid table name";
			}
			else
			{
				FStore.PlanTables.Add(new PlanTable { Database = (string)database.Attribute("Name"), User = profile.User, Name = tableName, TableSpace = tableSpace });
				FStore.Save();
			}
			return Reply("ReturnCreatePlanTable", new XElement("Connection", Bool("Success", message.Length == 0), Text("Message", message)));
		}

		/// <summary>
		/// The CREATE TABLE statement of an Oracle plan table (the columns of utlxplan.sql).
		/// </summary>
		private static string PlanTableScript(string aTableName)
		{
			return "CREATE TABLE " + aTableName + " (\r\n" +
				"  STATEMENT_ID VARCHAR2(30), PLAN_ID NUMBER, TIMESTAMP DATE, REMARKS VARCHAR2(4000),\r\n" +
				"  OPERATION VARCHAR2(30), OPTIONS VARCHAR2(255), OBJECT_NODE VARCHAR2(128), OBJECT_OWNER VARCHAR2(30),\r\n" +
				"  OBJECT_NAME VARCHAR2(30), OBJECT_ALIAS VARCHAR2(65), OBJECT_INSTANCE NUMBER(38), OBJECT_TYPE VARCHAR2(30),\r\n" +
				"  OPTIMIZER VARCHAR2(255), SEARCH_COLUMNS NUMBER, ID NUMBER(38), PARENT_ID NUMBER(38), DEPTH NUMBER(38),\r\n" +
				"  POSITION NUMBER(38), COST NUMBER(38), CARDINALITY NUMBER(38), BYTES NUMBER(38), OTHER_TAG VARCHAR2(255),\r\n" +
				"  PARTITION_START VARCHAR2(255), PARTITION_STOP VARCHAR2(255), PARTITION_ID NUMBER(38), OTHER LONG,\r\n" +
				"  DISTRIBUTION VARCHAR2(30), CPU_COST NUMBER(38), IO_COST NUMBER(38), TEMP_SPACE NUMBER(38),\r\n" +
				"  ACCESS_PREDICATES VARCHAR2(4000), FILTER_PREDICATES VARCHAR2(4000), PROJECTION VARCHAR2(4000),\r\n" +
				"  TIME NUMBER(38), QBLOCK_NAME VARCHAR2(30), OTHER_XML CLOB)";
		}

		#endregion
	}
}
