// Stands in for the connection-pool library ConnPoolLib.dll: its parameter, Oracle home, alias and licence commands.
// As a licence server's stand-in it refuses every key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Devart.Data.Oracle;

namespace ConnPoolLib.StandIn
{
	public static partial class ConnectionPool
	{
		#region Parameters

		/// <summary>
		/// The stored value, else the world's default.
		/// </summary>
		private static string ParameterValue(OracleWorld aWorld, string aName)
		{
			string value;
			return FStore.Parameters.TryGetValue(aName, out value) ? value : aWorld.ParameterDefault(aName);
		}

		private static XElement GetParamValue(OracleWorld aWorld, XElement aRequest, bool aDefault)
		{
			XElement reply = Reply(aDefault ? "ReturnGetParamDefaultValue" : "ReturnGetParamValue");
			foreach (XElement parameter in aRequest.Elements("Parameter"))
			{
				string name = Attribute(parameter, "Name");
				reply.Add(new XElement("Parameter", new XAttribute("Name", name),
					Text("Value", aDefault ? aWorld.ParameterDefault(name) : ParameterValue(aWorld, name))));
			}
			return reply;
		}

		private static XElement SetParamValue(XElement aRequest)
		{
			foreach (XElement parameter in aRequest.Elements("Parameter"))
			{
				FStore.Parameters[Attribute(parameter, "Name")] = Value(parameter, "Value");
			}
			FStore.Save();
			return Reply("ReturnSetParamValue");
		}

		#endregion

		#region Oracle homes and aliases

		private static XElement GetOracleHome(OracleWorld aWorld)
		{
			List<OracleHomeInfo> homes = aWorld.Homes;
			string current = CurrentHome(aWorld);
			string defaultHome = DefaultHome(aWorld);
			List<string> path = new List<string>();
			foreach (string entry in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(':', ';'))
			{
				try
				{
					path.Add(Path.GetFullPath(entry).TrimEnd(Path.DirectorySeparatorChar));
				}
				catch (Exception)
				{
					// Not a path.
				}
			}

			XElement reply = Reply("ReturnGetOracleHome", new XElement("Status", Bool("Enabled", homes.Count > 0)));
			foreach (OracleHomeInfo home in homes)
			{
				string bin = Path.Combine(home.Folder, "bin");
				string clientDll = Attribute(home.Element, "ClientDLL");
				reply.Add(new XElement("OracleHome",
					new XAttribute("HomeReg", Attribute(home.Element, "HomeReg").Length > 0 ? Attribute(home.Element, "HomeReg") : @"SOFTWARE\ORACLE\KEY_" + home.Name),
					new XAttribute("HomeName", home.Name),
					new XAttribute("Home", home.Folder),
					new XAttribute("SID", Attribute(home.Element, "SID")),
					new XAttribute("NLS_Lang", Attribute(home.Element, "NLS_Lang")),
					new XAttribute("SQLPath", aWorld.FullPath(Attribute(home.Element, "SQLPath"))),
					new XAttribute("BinExistCode", Directory.Exists(bin) ? "EXISTS" : "NOTEXISTS"),
					new XAttribute("BinExistName", bin),
					new XAttribute("BinInPathCode", path.Contains(bin) ? "INPATH" : "NOTINPATH"),
					new XAttribute("BinInPathName", bin),
					new XAttribute("ClientDLL", clientDll.Length > 0 ? aWorld.FullPath(clientDll) : Path.Combine(bin, "oci.dll")),
					new XAttribute("ClientVersion", Attribute(home.Element, "ClientVersion")),
					Bool("ValidHome", Directory.Exists(home.Folder)),
					Bool("OracleDefaultHome", home.Default),
					Bool("CurrentHome", home.Folder == current),
					Bool("DefaultHome", home.Folder == defaultHome),
					Bool("InstantClient", OracleWorld.IsTrue(home.Element.Attribute("InstantClient")))));
			}
			return reply;
		}

		private static XElement UpdateOracleHome(OracleWorld aWorld, XElement aRequest)
		{
			XElement request = aRequest.Element("OracleHome");
			OracleHomeInfo home = aWorld.FindHome(Attribute(request, "Home"));
			if (home == null)
			{
				return Error("Unknown Oracle home: " + Attribute(request, "Home"));
			}
			FCurrentHome = home.Folder;
			OracleWorld.CurrentHome = home.Folder;
			if (Flag(request, "SaveHome"))
			{
				FStore.DefaultHome = home.Folder;
				FStore.Save();
			}
			return Reply("ReturnUpdateOracleHome");
		}

		/// <summary>
		/// The network/admin folder of the home a request names, else of the current home ($TNS_ADMIN when set).
		/// </summary>
		private static string NetworkAdminFolder(OracleWorld aWorld, XElement aRequest)
		{
			XElement request = aRequest.Element("OracleHome");
			string home = request != null ? HomeFolder(aWorld, Attribute(request, "Home")) : CurrentHome(aWorld);
			return OracleWorld.NetworkAdminFolder(home) ?? string.Empty;
		}

		private static string ExistingFile(string aFolder, string aName)
		{
			string file = aFolder.Length > 0 ? Path.Combine(aFolder, aName) : string.Empty;
			return File.Exists(file) ? file : string.Empty;
		}

		private static XElement GetOracleAlias(OracleWorld aWorld, XElement aRequest)
		{
			string folder = NetworkAdminFolder(aWorld, aRequest);
			string tnsNames = ExistingFile(folder, "tnsnames.ora");
			IEnumerable<string> aliases = OracleWorld.ReadTnsNames(tnsNames.Length > 0 ? tnsNames : null).Select(e => e.Key);
			return Reply("ReturnGetOracleAlias",
				Text("OracleAlias", string.Join("\r\n", aliases)),
				Text("SQLNetFile", ExistingFile(folder, "sqlnet.ora")),
				Text("TNSNamesFile", tnsNames));
		}

		private static XElement GetOracleLDAP(OracleWorld aWorld, XElement aRequest)
		{
			string ldap = ExistingFile(NetworkAdminFolder(aWorld, aRequest), "ldap.ora");
			IEnumerable<string> servers = Enumerable.Empty<string>();
			if (ldap.Length > 0)
			{
				string text = Regex.Replace(File.ReadAllText(ldap), "#[^\n]*", string.Empty);
				Match match = Regex.Match(text, @"DIRECTORY_SERVERS\s*=\s*\(([^)]*)\)", RegexOptions.IgnoreCase);
				if (match.Success)
				{
					servers = match.Groups[1].Value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);
				}
			}
			return Reply("ReturnGetOracleLDAP", Text("OracleLDAP", string.Join("\r\n", servers)));
		}

		#endregion

		#region Licence

		/// <summary>
		/// ApplyLicense, ValidLicense, GetLicenseInfo, PromptLicense, SetLicense: no key is ever valid.
		/// </summary>
		private static XElement License(XElement aRequest, string aCommand)
		{
			XElement request = aRequest.Element("License");
			switch (aCommand)
			{
				case "ApplyLicense":
					string key = Attribute(request, "LicenseKey");
					return Reply("ReturnApplyLicense", new XElement("License",
						Bool("Valid", false), new XAttribute("KeyType", "Invalid"), Bool("Expired", true), Bool("ShowTrialBox", false),
						Bool("CPMKey", false), Bool("Subscription", false),
						new XAttribute("ErrorMessage", key.Length == 0 ? "No license key was entered." : "The license key \"" + key + "\" is not valid.")));
				case "ValidLicense":
					return Reply("ReturnValidLicense", new XElement("License", Bool("Valid", false)));
				case "GetLicenseInfo":
					return Reply("ReturnGetLicenseInfo", new XElement("License",
						new XAttribute("LicenseKey", FStore.LicenseKey), new XAttribute("SiteMessage", FStore.SiteMessage),
						new XAttribute("BetaMessage", string.Empty), new XAttribute("VersionType", "Unlicensed"), Bool("Expired", true),
						new XAttribute("MagnitudeBased", "Seat"), Bool("Enterprise", false),
						new XAttribute("DaysLeft", 0), new XAttribute("TrialLeft", 0), new XAttribute("Quantity", 0)));
				case "PromptLicense":
					return Reply("ReturnPromptLicense", new XElement("License",
						new XAttribute("LicenseKey", FStore.LicenseKey), new XAttribute("SiteMessage", FStore.SiteMessage), Bool("CPMKey", false)));
				default:
					// SetLicense: stores the key and site message (none without a License element); grants nothing.
					FStore.LicenseKey = Attribute(request, "LicenseKey");
					FStore.SiteMessage = Attribute(request, "SiteMessage");
					FStore.KeyType = Attribute(request, "KeyType");
					FStore.Save();
					return Reply("ReturnSetLicense");
			}
		}

		#endregion
	}
}
