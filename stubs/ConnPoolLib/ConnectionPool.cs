// Stands in for the connection-pool library ConnPoolLib.dll (its managed half, called by the native shim ConnPoolLib.c):
// reads the wrapper's XML command from the request temp file, answers it from the world file (OracleWorld) and the store,
// and writes the reply to a new temp file whose number it returns. What is connected, and the passwords of this run,
// live in memory only, and are forgotten at ExitApplication and when the world file's path changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Devart.Data.Oracle;
using ZenmeMex.Common;
using ZenmeMex.Oracle.ConnectionPoolWrapper;

namespace ConnPoolLib.StandIn
{
	public static partial class ConnectionPool
	{
		private static readonly object FLock = new object();

		private static string FWorldFile;

		private static Store FStore;

		private static HashSet<string> FConnected;

		/// <summary>
		/// Profile name to the password (encrypted, as received) last used with success in this run.
		/// </summary>
		private static Dictionary<string, string> FRunPasswords;

		/// <summary>
		/// The Oracle home chosen with UpdateOracleHome in this run (a folder); null until then.
		/// </summary>
		private static string FCurrentHome;

		/// <summary>
		/// The profile whose last connection reply asked to create a plan table: CreatePlanTable names no profile when
		/// it follows a NewConnection (the wrapper has cleared it by then).
		/// </summary>
		private static string FPlanTableProfile;

		/// <summary>
		/// Answers the request in temp file tmp{aFileNumber:x}.tmp (deleted) and returns the number of the reply file.
		/// </summary>
		public static int Execute(int aFileNumber)
		{
			lock (FLock)
			{
				XElement reply;
				try
				{
					string request = Path.GetTempPath() + "tmp" + aFileNumber.ToString("x") + ".tmp";
					string text = File.ReadAllText(request);
					File.Delete(request);
					reply = Answer(XDocument.Parse(text).Root);
				}
				catch (Exception ex)
				{
					reply = Error(ex.GetType().Name + ": " + ex.Message);
				}
				return WriteReply(reply.ToString(SaveOptions.DisableFormatting));
			}
		}

		private static int WriteReply(string aText)
		{
			for (int attempt = 0; attempt < 100; attempt++)
			{
				string file = Path.GetTempFileName();
				string stem = Path.GetFileNameWithoutExtension(file);
				int number;
				if (stem.StartsWith("tmp", StringComparison.Ordinal)
					&& int.TryParse(stem.Substring(3), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number) && number > 0
					&& file == Path.GetTempPath() + "tmp" + number.ToString("x") + ".tmp")
				{
					File.WriteAllText(file, aText);
					return number;
				}
				File.Delete(file);
			}
			return 0;
		}

		private static XElement Answer(XElement aRequest)
		{
			OracleWorld world = OracleWorld.Load();
			if (FWorldFile != world.FileName)
			{
				FWorldFile = world.FileName;
				FStore = Store.Load(Path.Combine(world.Folder, "ConnPoolLib.store.xml"));
				FConnected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				FRunPasswords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				FCurrentHome = null;
				FPlanTableProfile = null;
			}
			OracleWorld.CurrentHome = CurrentHome(world);
			OracleWorld.CurrentHomeWorld = world.FileName;

			string command = (string)aRequest.Attribute("Name") ?? string.Empty;
			switch (command)
			{
				case "NewConnection":
				case "ChangeConnection":
				case "CheckConnection":
					return Connect(world, aRequest, command);
				case "IsConnected":
					return IsConnected(aRequest);
				case "RequestConnectionProfile":
					return RequestConnectionProfile(world);
				case "RequestConnectInformation":
					return RequestConnectInformation(world, aRequest);
				case "RemoveConnection":
					return RemoveConnection(aRequest);
				case "FreeConnection":
					FConnected.Clear();
					return Reply("ReturnFreeConnection");
				case "ExitApplication":
					FConnected.Clear();
					FRunPasswords.Clear();
					FStore.Save();
					return Reply("ReturnExitApplication");
				case "ReloadConnectionProfile":
					FStore = Store.Load(FStore.FileName);
					return Reply("ReturnReloadConnectionProfile");
				case "GetPrivilege":
					return GetPrivilege(world, aRequest);
				case "CreatePlanTable":
					return CreatePlanTable(world, aRequest);
				case "ReverseConnectionString":
					return ReverseConnectionString(aRequest);
				case "IsExaData":
					return IsExaData(world, aRequest);
				case "TestReconnections":
					return TestReconnections(world);
				case "GetParamValue":
				case "GetParamDefaultValue":
					return GetParamValue(world, aRequest, command == "GetParamDefaultValue");
				case "SetParamValue":
					return SetParamValue(aRequest);
				case "InitParam":
					FStore.Parameters.Clear();
					FStore.Save();
					return Reply("ReturnInitParam");
				case "GetOracleHome":
					return GetOracleHome(world);
				case "UpdateOracleHome":
					return UpdateOracleHome(world, aRequest);
				case "GetOracleAlias":
					return GetOracleAlias(world, aRequest);
				case "GetOracleLDAP":
					return GetOracleLDAP(world, aRequest);
				case "ApplyLicense":
				case "ValidLicense":
				case "GetLicenseInfo":
				case "PromptLicense":
				case "SetLicense":
					return License(aRequest, command);
				default:
					return Error("Unknown command: " + command);
			}
		}

		#region The current Oracle home

		/// <summary>
		/// The home chosen in this run, else the stored default home, else the world's default; "" without homes.
		/// </summary>
		private static string CurrentHome(OracleWorld aWorld)
		{
			OracleHomeInfo home = aWorld.FindHome(FCurrentHome);
			return home == null ? DefaultHome(aWorld) : home.Folder;
		}

		/// <summary>
		/// The stored default home, else the world's default; "" without homes.
		/// </summary>
		private static string DefaultHome(OracleWorld aWorld)
		{
			OracleHomeInfo home = aWorld.FindHome(FStore.DefaultHome) ?? aWorld.DefaultHome;
			return home == null ? string.Empty : home.Folder;
		}

		/// <summary>
		/// A home as a request names it (folder or HomeName) made a folder; "" stays "".
		/// </summary>
		private static string HomeFolder(OracleWorld aWorld, string aHome)
		{
			if (string.IsNullOrEmpty(aHome))
			{
				return string.Empty;
			}
			OracleHomeInfo home = aWorld.FindHome(aHome);
			return home == null ? aWorld.FullPath(aHome) : home.Folder;
		}

		#endregion

		#region Reply building and request reading

		private static XElement Reply(string aName, params object[] aContent)
		{
			return new XElement("Command", new XAttribute("Name", aName), new XAttribute("Type", "Oracle"), aContent);
		}

		private static XElement Error(string aMessage)
		{
			return Reply("Error", Text("Message", aMessage));
		}

		/// <summary>
		/// A text child: HTML-encoded text in a CDATA section, never an empty element.
		/// </summary>
		private static XElement Text(string aName, string aValue)
		{
			return new XElement(aName, CData(aValue));
		}

		private static XCData CData(string aValue)
		{
			return new XCData(TXMLOperator.HtmlEncode(aValue ?? string.Empty));
		}

		private static XAttribute Bool(string aName, bool aValue)
		{
			return new XAttribute(aName, aValue ? "TRUE" : "FALSE");
		}

		/// <summary>
		/// The decoded text of a request's child element; "" when absent.
		/// </summary>
		private static string Value(XElement aParent, string aChild)
		{
			XElement child = aParent == null ? null : aParent.Element(aChild);
			return child == null ? string.Empty : TXMLOperator.HtmlDecode(child.Value);
		}

		private static string Attribute(XElement aElement, string aName)
		{
			return aElement == null ? string.Empty : (string)aElement.Attribute(aName) ?? string.Empty;
		}

		/// <summary>
		/// A request boolean (the wrapper writes bool.ToString(): "True"/"False").
		/// </summary>
		private static bool Flag(XElement aElement, string aName)
		{
			return string.Equals(Attribute(aElement, aName), "true", StringComparison.OrdinalIgnoreCase);
		}

		#endregion
	}
}
