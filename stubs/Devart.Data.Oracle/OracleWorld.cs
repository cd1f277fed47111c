// Stands in for the Devart Oracle client (Devart.Data.Oracle) and for the Oracle servers it would reach: the world file
// (ConnPoolLib.xml in the current directory, or the path in CONNPOOL_STANDIN) lists the Oracle homes and the databases
// with their users. OracleConnection.Open and the connection-pool stand-in (ConnPoolLib.StandIn) check logins here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

[assembly: InternalsVisibleTo("ConnPoolLib.StandIn")]

namespace Devart.Data.Oracle
{
	/// <summary>
	/// An OracleHome of the world file; Folder is Home made absolute against the world file's folder.
	/// </summary>
	internal sealed class OracleHomeInfo
	{
		public XElement Element;
		public string Name;
		public string Folder;
		public bool Default;
	}

	/// <summary>
	/// The outcome of a login: the database and user found, and the Oracle error when it was refused.
	/// </summary>
	internal sealed class LogonResult
	{
		public XElement Database;
		public XElement User;
		public OracleException Error;
	}

	internal sealed class OracleWorld
	{
		public const string FileEnvironmentVariable = "CONNPOOL_STANDIN";

		/// <summary>
		/// The home the connection pool currently uses (a folder), for the world file CurrentHomeWorld; set by the pool.
		/// </summary>
		public static string CurrentHome;

		public static string CurrentHomeWorld;

		public readonly string FileName;

		public readonly string Folder;

		public readonly XElement Root;

		private OracleWorld(string aFileName)
		{
			FileName = aFileName;
			Folder = Path.GetDirectoryName(aFileName);
			Root = File.Exists(aFileName) ? XDocument.Load(aFileName).Root : new XElement("StandIn");
		}

		/// <summary>
		/// The full path of the world file in use now.
		/// </summary>
		public static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable(FileEnvironmentVariable);
				return Path.GetFullPath(string.IsNullOrEmpty(path) ? Path.Combine(Environment.CurrentDirectory, "ConnPoolLib.xml") : path);
			}
		}

		/// <summary>
		/// Reads the world file afresh; a missing file is an empty world.
		/// </summary>
		public static OracleWorld Load()
		{
			return new OracleWorld(FilePath);
		}

		/// <summary>
		/// A path of the world file, absolute against the world file's folder; empty stays empty.
		/// </summary>
		public string FullPath(string aPath)
		{
			if (string.IsNullOrEmpty(aPath))
			{
				return string.Empty;
			}
			return Path.GetFullPath(Path.IsPathRooted(aPath) ? aPath : Path.Combine(Folder, aPath)).TrimEnd(Path.DirectorySeparatorChar);
		}

		public List<OracleHomeInfo> Homes
		{
			get
			{
				return Root.Elements("OracleHome").Select(e => new OracleHomeInfo
				{
					Element = e,
					Name = (string)e.Attribute("HomeName") ?? string.Empty,
					Folder = FullPath((string)e.Attribute("Home")),
					Default = IsTrue(e.Attribute("Default"))
				}).ToList();
			}
		}

		/// <summary>
		/// The home named by its folder (absolute or as the world file writes it) or by its HomeName; null when unknown.
		/// </summary>
		public OracleHomeInfo FindHome(string aHome)
		{
			if (string.IsNullOrEmpty(aHome))
			{
				return null;
			}
			string folder = FullPath(aHome);
			return Homes.FirstOrDefault(h => string.Equals(h.Folder, folder, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(h.Name, aHome, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The home marked Default="true", else the first one; null when the world has none.
		/// </summary>
		public OracleHomeInfo DefaultHome
		{
			get
			{
				List<OracleHomeInfo> homes = Homes;
				return homes.FirstOrDefault(h => h.Default) ?? homes.FirstOrDefault();
			}
		}

		/// <summary>
		/// The folder of the pool's current home, else of the default home; null without homes.
		/// </summary>
		public string CurrentHomeFolder()
		{
			if (CurrentHome != null && string.Equals(CurrentHomeWorld, FileName, StringComparison.Ordinal))
			{
				return CurrentHome;
			}
			OracleHomeInfo home = DefaultHome;
			return home == null ? null : home.Folder;
		}

		/// <summary>
		/// Where tnsnames.ora, sqlnet.ora and ldap.ora are: $TNS_ADMIN, else the home's network/admin.
		/// </summary>
		public static string NetworkAdminFolder(string aHomeFolder)
		{
			string tnsAdmin = Environment.GetEnvironmentVariable("TNS_ADMIN");
			if (!string.IsNullOrEmpty(tnsAdmin))
			{
				return tnsAdmin;
			}
			return string.IsNullOrEmpty(aHomeFolder) ? null : Path.Combine(aHomeFolder, "network", "admin");
		}

		/// <summary>
		/// The entries of a tnsnames.ora, in file order: alias and its description. A missing file has none.
		/// </summary>
		public static List<KeyValuePair<string, string>> ReadTnsNames(string aFileName)
		{
			List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
			if (aFileName == null || !File.Exists(aFileName))
			{
				return result;
			}
			StringBuilder text = new StringBuilder();
			foreach (string line in File.ReadAllLines(aFileName))
			{
				int comment = line.IndexOf('#');
				text.Append(comment < 0 ? line : line.Substring(0, comment)).Append('\n');
			}
			StringBuilder names = new StringBuilder();
			StringBuilder description = new StringBuilder();
			bool inValue = false;
			bool skipLine = false;
			int depth = 0;
			foreach (char c in text.ToString())
			{
				if (skipLine)
				{
					// A value without parentheses (IFILE = ...) names no alias.
					if (c == '\n')
					{
						skipLine = false;
						inValue = false;
						names.Clear();
					}
					continue;
				}
				if (depth == 0 && !inValue)
				{
					if (c == '=')
					{
						inValue = true;
					}
					else
					{
						names.Append(c);
					}
					continue;
				}
				if (depth == 0 && c != '(')
				{
					skipLine = !char.IsWhiteSpace(c);
					continue;
				}
				description.Append(c);
				if (c == '(')
				{
					depth++;
				}
				else if (c == ')' && --depth == 0)
				{
					foreach (string alias in names.ToString().Split(','))
					{
						if (alias.Trim().Length > 0)
						{
							result.Add(new KeyValuePair<string, string>(alias.Trim(), description.ToString()));
						}
					}
					names.Clear();
					description.Clear();
					inValue = false;
				}
			}
			return result;
		}

		/// <summary>
		/// The database a Server names: host:port/service or host:port:sid by its last part; a TNS alias of the home's
		/// tnsnames.ora by its SERVICE_NAME or SID; any other name as the database's name. Null when the world has no
		/// such database.
		/// </summary>
		public XElement FindDatabase(string aServer, string aHomeFolder)
		{
			string server = (aServer ?? string.Empty).Trim();
			string name;
			if (server.IndexOfAny(new[] { '/', ':' }) >= 0)
			{
				name = server.Split(new[] { '/', ':' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? string.Empty;
			}
			else
			{
				name = server;
				string folder = NetworkAdminFolder(aHomeFolder);
				if (folder != null)
				{
					foreach (KeyValuePair<string, string> entry in ReadTnsNames(Path.Combine(folder, "tnsnames.ora")))
					{
						if (string.Equals(entry.Key, server, StringComparison.OrdinalIgnoreCase)
							|| string.Equals(entry.Key.Split('.')[0], server, StringComparison.OrdinalIgnoreCase))
						{
							Match match = Regex.Match(entry.Value, @"\(\s*(SERVICE_NAME|SID)\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
							if (match.Success)
							{
								name = match.Groups[2].Value;
							}
							break;
						}
					}
				}
			}
			return FindDatabaseByName(name) ?? FindDatabaseByName(name.Split('.')[0]);
		}

		public XElement FindDatabaseByName(string aName)
		{
			return Root.Elements("Database").FirstOrDefault(d => string.Equals((string)d.Attribute("Name"), aName, StringComparison.OrdinalIgnoreCase));
		}

		public static XElement FindUser(XElement aDatabase, string aUser)
		{
			return aDatabase.Elements("User").FirstOrDefault(u => string.Equals((string)u.Attribute("Name"), aUser, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Checks a login as the Oracle server would. An empty user (or EXTERNAL) is OS authentication, accepted where
		/// the database lists a user EXTERNAL; passwords are case-sensitive.
		/// </summary>
		public LogonResult Logon(string aServer, string aHomeFolder, string aUser, string aPassword, OracleConnectMode aMode)
		{
			LogonResult result = new LogonResult();
			result.Database = FindDatabase(aServer, aHomeFolder);
			if (result.Database == null)
			{
				result.Error = new OracleException(12154, "ORA-12154: TNS:could not resolve the connect identifier specified");
				return result;
			}
			bool external = string.IsNullOrEmpty(aUser) || string.Equals(aUser, "EXTERNAL", StringComparison.OrdinalIgnoreCase);
			result.User = FindUser(result.Database, external ? "EXTERNAL" : aUser);
			if (result.User == null || (!external && ((string)result.User.Attribute("Password") ?? string.Empty) != (aPassword ?? string.Empty)))
			{
				result.User = null;
				result.Error = new OracleException(1017, "ORA-01017: invalid username/password; logon denied");
				return result;
			}
			if ((aMode == OracleConnectMode.SysDba && !HasGrant(result.User, "SYSDBA"))
				|| (aMode == OracleConnectMode.SysOper && !HasGrant(result.User, "SYSOPER")))
			{
				result.Error = new OracleException(1031, "ORA-01031: insufficient privileges");
			}
			return result;
		}

		/// <summary>
		/// Whether the user's Grants (space separated) names the grant; case does not matter.
		/// </summary>
		public static bool HasGrant(XElement aUser, string aGrant)
		{
			string grants = (string)aUser.Attribute("Grants") ?? string.Empty;
			return grants.Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Any(g => string.Equals(g, aGrant, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The Default of the world's Parameter of that name; empty when the world has none.
		/// </summary>
		public string ParameterDefault(string aName)
		{
			XElement parameter = Root.Elements("Parameter").FirstOrDefault(p => string.Equals((string)p.Attribute("Name"), aName, StringComparison.OrdinalIgnoreCase));
			return parameter == null ? string.Empty : (string)parameter.Attribute("Default") ?? string.Empty;
		}

		public static bool IsTrue(XAttribute aAttribute)
		{
			return aAttribute != null && string.Equals(aAttribute.Value, "true", StringComparison.OrdinalIgnoreCase);
		}
	}
}
