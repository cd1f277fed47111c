// Stands in for the connection-pool library ConnPoolLib.dll: its persistent state, kept in ConnPoolLib.store.xml beside
// the world file: the profiles with their saved passwords (encrypted, as received), parameter values, the licence key
// and site message, the default Oracle home and the plan tables it created.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ConnPoolLib.StandIn
{
	internal sealed class Profile
	{
		public string Name = string.Empty;
		public string User = string.Empty;
		public string Server = string.Empty;
		public string Mode = "NORMAL";
		public string Method = "TNS";
		public string Home = string.Empty;
		public string Host = string.Empty;
		public string ServiceName = string.Empty;
		public string SID = string.Empty;
		public string Port = string.Empty;
		public string LDAP = string.Empty;
		public string InstantClientPath = string.Empty;
		/// <summary>
		/// The saved password, encrypted as received; empty when not saved.
		/// </summary>
		public string Password = string.Empty;
		public bool Save;
		public bool SaveHome;
		public bool InstantClient;
		public DateTime? LastConnectionTime;

		public Profile Clone()
		{
			return (Profile)MemberwiseClone();
		}

		public XElement ToXml()
		{
			return new XElement("Profile",
				new XAttribute("Name", Name), new XAttribute("User", User), new XAttribute("Server", Server),
				new XAttribute("Mode", Mode), new XAttribute("Method", Method), new XAttribute("Home", Home),
				new XAttribute("Host", Host), new XAttribute("ServiceName", ServiceName), new XAttribute("SID", SID),
				new XAttribute("Port", Port), new XAttribute("LDAP", LDAP), new XAttribute("InstantClientPath", InstantClientPath),
				new XAttribute("Password", Password), new XAttribute("Save", Save), new XAttribute("SaveHome", SaveHome),
				new XAttribute("InstantClient", InstantClient),
				LastConnectionTime.HasValue ? new XAttribute("LastConnectionTime", LastConnectionTime.Value.ToString("o", CultureInfo.InvariantCulture)) : null);
		}

		public static Profile FromXml(XElement aElement)
		{
			Func<string, string> text = name => (string)aElement.Attribute(name) ?? string.Empty;
			Profile profile = new Profile
			{
				Name = text("Name"), User = text("User"), Server = text("Server"), Mode = text("Mode"), Method = text("Method"),
				Home = text("Home"), Host = text("Host"), ServiceName = text("ServiceName"), SID = text("SID"), Port = text("Port"),
				LDAP = text("LDAP"), InstantClientPath = text("InstantClientPath"), Password = text("Password"),
				Save = (bool?)aElement.Attribute("Save") ?? false, SaveHome = (bool?)aElement.Attribute("SaveHome") ?? false,
				InstantClient = (bool?)aElement.Attribute("InstantClient") ?? false
			};
			DateTime time;
			if (DateTime.TryParse(text("LastConnectionTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time))
			{
				profile.LastConnectionTime = time;
			}
			return profile;
		}
	}

	internal sealed class PlanTable
	{
		public string Database;
		public string User;
		public string Name;
		public string TableSpace;
	}

	internal sealed class Store
	{
		public readonly string FileName;

		public readonly List<Profile> Profiles = new List<Profile>();

		public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public readonly List<PlanTable> PlanTables = new List<PlanTable>();

		public string LicenseKey = string.Empty;

		public string SiteMessage = string.Empty;

		public string KeyType = string.Empty;

		/// <summary>
		/// The folder of the default Oracle home; empty when none was chosen.
		/// </summary>
		public string DefaultHome = string.Empty;

		private Store(string aFileName)
		{
			FileName = aFileName;
		}

		/// <summary>
		/// Reads the store; a missing or unreadable file is an empty store.
		/// </summary>
		public static Store Load(string aFileName)
		{
			Store store = new Store(aFileName);
			if (!File.Exists(aFileName))
			{
				return store;
			}
			XElement root;
			try
			{
				root = XDocument.Load(aFileName).Root;
			}
			catch (Exception)
			{
				return store;
			}
			store.Profiles.AddRange(root.Elements("Profile").Select(Profile.FromXml));
			foreach (XElement parameter in root.Elements("Parameter"))
			{
				store.Parameters[(string)parameter.Attribute("Name") ?? string.Empty] = (string)parameter.Attribute("Value") ?? string.Empty;
			}
			store.PlanTables.AddRange(root.Elements("PlanTable").Select(p => new PlanTable
			{
				Database = (string)p.Attribute("Database"), User = (string)p.Attribute("User"),
				Name = (string)p.Attribute("Name"), TableSpace = (string)p.Attribute("TableSpace")
			}));
			XElement license = root.Element("License");
			if (license != null)
			{
				store.LicenseKey = (string)license.Attribute("LicenseKey") ?? string.Empty;
				store.SiteMessage = (string)license.Attribute("SiteMessage") ?? string.Empty;
				store.KeyType = (string)license.Attribute("KeyType") ?? string.Empty;
			}
			store.DefaultHome = (string)root.Element("DefaultHome") ?? string.Empty;
			return store;
		}

		public void Save()
		{
			new XElement("Store",
				Profiles.Select(p => p.ToXml()),
				Parameters.Select(p => new XElement("Parameter", new XAttribute("Name", p.Key), new XAttribute("Value", p.Value))),
				PlanTables.Select(p => new XElement("PlanTable", new XAttribute("Database", p.Database), new XAttribute("User", p.User),
					new XAttribute("Name", p.Name), new XAttribute("TableSpace", p.TableSpace))),
				new XElement("License", new XAttribute("LicenseKey", LicenseKey), new XAttribute("SiteMessage", SiteMessage), new XAttribute("KeyType", KeyType)),
				new XElement("DefaultHome", DefaultHome)).Save(FileName);
		}

		public Profile Find(string aName)
		{
			return Profiles.FirstOrDefault(p => string.Equals(p.Name, aName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Adds the profile, or replaces the one of the same name.
		/// </summary>
		public void Put(Profile aProfile)
		{
			int index = Profiles.FindIndex(p => string.Equals(p.Name, aProfile.Name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
			{
				Profiles.Add(aProfile);
			}
			else
			{
				Profiles[index] = aProfile;
			}
		}

		public bool HasPlanTable(string aDatabase, string aUser)
		{
			return PlanTables.Any(p => string.Equals(p.Database, aDatabase, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(p.User, aUser, StringComparison.OrdinalIgnoreCase));
		}
	}
}
