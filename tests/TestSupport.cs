using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	/// <summary>
	/// A world file for the connection-pool stand-in in a new temporary folder: one Oracle home
	/// with a tnsnames.ora, and one database whose name (also its TNS alias) is new in this
	/// process, so the manager's process-wide caches know none of its profiles.
	/// </summary>
	internal sealed class TestWorld
	{
		public const string DefaultUsers = "<User Name=\"SCOTT\" Password=\"tiger\" Schema=\"SCOTT\" PlanTable=\"true\" Grants=\"SYSDBA SqlArea ViewSession\"/>";

		private static int FCount;

		public readonly string Db;

		public readonly string Folder;

		public readonly XDocument Xml;

		public TestWorld(string aVersion = "19.3.0.0.0", string aUsers = DefaultUsers)
		{
			Db = "DB" + Interlocked.Increment(ref FCount);
			Folder = Path.Combine(Path.GetTempPath(), "world-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(Folder, "home1", "network", "admin"));
			File.WriteAllText(Path.Combine(Folder, "home1", "network", "admin", "tnsnames.ora"),
				Db + " = (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = localhost)(PORT = 1521))(CONNECT_DATA = (SERVICE_NAME = " + Db + ")))\n");
			Xml = XDocument.Parse(
				"<StandIn>" +
				"<OracleHome HomeName=\"Home1\" Home=\"home1\" SID=\"" + Db + "\" NLS_Lang=\"AMERICAN_AMERICA.AL32UTF8\" SQLPath=\"\" ClientVersion=\"19.3.0.0.0\" Default=\"true\"/>" +
				"<Database Name=\"" + Db + "\" Version=\"" + aVersion + "\" ExaData=\"false\"><TableSpace>USERS</TableSpace><TableSpace>TOOLS</TableSpace>" + aUsers + "</Database>" +
				"<Parameter Name=\"PlanTableName\" Default=\"PLAN_TABLE\"/>" +
				"<Parameter Name=\"ConnectionTimeout\" Default=\"30\"/>" +
				"</StandIn>");
			Save();
		}

		public string WorldFile
		{
			get { return Path.Combine(Folder, "ConnPoolLib.xml"); }
		}

		public XElement Database
		{
			get { return Xml.Root.Element("Database"); }
		}

		public XElement User(string aName)
		{
			return Database.Elements("User").First(u => (string)u.Attribute("Name") == aName);
		}

		public void Save()
		{
			Xml.Save(WorldFile);
			Environment.SetEnvironmentVariable("CONNPOOL_STANDIN", WorldFile);
		}

		public ConnectionProfile Profile(string aUser = "SCOTT", string aPin = "tiger", bool aSavePin = false)
		{
			ConnectionProfile profile = new ConnectionProfile();
			profile.LoginName = aUser;
			profile.Pin = aPin;
			profile.Host = Db;
			profile.ConnectMethod = OraConnectMethod.TNS;
			profile.ConnectAs = OraConnectMode.NORMAL;
			profile.SavePin = aSavePin;
			return profile;
		}

		/// <summary>
		/// Connects a new profile through the manager and returns its profile string.
		/// </summary>
		public string Connect(string aUser = "SCOTT", string aPin = "tiger", bool aSavePin = false)
		{
			ConnectionProfile profile = Profile(aUser, aPin, aSavePin);
			DataTable table = null;
			Assert.Equal(TConnectionManager.DONE, TConnectionManager.NewConnection(ref profile, ref table));
			return profile.ProfileString;
		}
	}

	/// <summary>
	/// Drives a modal window as a user would: a timer started before the call finds the form in
	/// Application.OpenForms and runs the action on it once. A failed check inside the action closes
	/// the form and is rethrown by Dispose, as is a form that never opened.
	/// </summary>
	internal sealed class FormDriver : IDisposable
	{
		private readonly System.Windows.Forms.Timer FTimer = new System.Windows.Forms.Timer();

		private Exception FError;

		private bool FRan;

		private readonly bool FMustOpen;

		public FormDriver(Func<Form, bool> aMatch, Action<Form> aAction, bool aMustOpen = true)
		{
			FMustOpen = aMustOpen;
			FTimer.Interval = 100;
			FTimer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && aMatch(f));
				if (form == null)
				{
					return;
				}
				FTimer.Stop();
				FRan = true;
				try
				{
					aAction(form);
				}
				catch (Exception ex)
				{
					FError = ex;
					form.Close();
				}
			};
			FTimer.Start();
		}

		public static FormDriver For<T>(Action<T> aAction) where T : Form
		{
			return new FormDriver(f => f is T, f => aAction((T)f));
		}

		/// <summary>
		/// Fails the test, and closes the form, if a form of this type opens.
		/// </summary>
		public static FormDriver Refuse<T>() where T : Form
		{
			return new FormDriver(f => f is T, f => { throw new Exception(typeof(T).Name + " opened."); }, false);
		}

		/// <summary>
		/// Answers the message box that opens with the given button.
		/// </summary>
		public static FormDriver AnswerMessageBox(DialogResult aAnswer, Action<Form> aCheck = null)
		{
			return new FormDriver(f => f.GetType().FullName.Contains("MessageBox"), f =>
			{
				if (aCheck != null)
				{
					aCheck(f);
				}
				f.DialogResult = aAnswer;
				f.Close();
			});
		}

		public static T Find<T>(Control aParent, string aName) where T : Control
		{
			return (T)aParent.Controls.Find(aName, true).Single();
		}

		public void Dispose()
		{
			FTimer.Dispose();
			if (FError != null)
			{
				throw new Exception("The form's checks failed: " + FError.Message, FError);
			}
			Assert.True(FRan || !FMustOpen, "The form never opened.");
		}
	}
}
