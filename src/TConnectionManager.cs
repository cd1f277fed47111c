/*
 * Wraps a single pool object behind static methods that exchange XML with it. Each call builds a
 * Command document with one of the CommandXML helpers and sends it through Execute. The reply is
 * loaded into a SecurityXmlDocument and used only when its root Name is the expected Return value.
 * Replies are read by position: child i of the root is the i-th Connection, OracleHome or
 * privilege group. Connection checks run from IsConnectionProfileValid through CheckAndGetProfile
 * and IsErrorFound, which may prompt for a license or a plan table, then raise OnConnected and
 * cache successful profile sets. Shared static state covers the lazily created pool, a cached
 * profile table, the license flag, per-process caches of valid and connected profile strings, and
 * a per-user password entropy kept in the registry.
 */
namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using Devart.Data.Oracle;
	using Microsoft.Win32;

	using ZenmeMex.Common.Business.CollectUserStatistics;
	using ZenmeMex.Common.Foundation;
	using ZenmeMex.MessageBox;
	using ZenmeMex.Preferences;
	using ZenmeMex.Common;
	using ZenmeMex.Common.Business;
	using ZenmeMex.Common.Business.DebugLog;
	
	/// <summary>
	/// Every member except ExecuteQueryCommand is static, so all callers share the same pool
	/// object, caches and flags.
	/// </summary>
	public class TConnectionManager
	{
		#region Member variables

		/// <summary>
		/// Matches CheckConnProfile so IsConnectionProfileValid can run it on the main form's
		/// thread through Control.Invoke.
		/// </summary>
		private delegate int CheckConnProfileHandler(string[] aList, DataTable dtCheckProfiles, ConnectionProfile[] aProfileList,ref string[] aDBVersion);

		/// <summary>
		/// Starts at DateTime.MinValue, since that is what the default constructor gives.
		/// SavePasswordChanged sets it to DateTime.Now after a save it treats as successful, and it
		/// is exposed through ConnProfileChgDateTime.
		/// </summary>
		private static DateTime FConnProfileChgDateTime = new DateTime();

		/// <summary>
		/// The one shared pool instance. InitializeCOMReference creates it on first use and
		/// FreeConnectionPool clears it; every command in this class goes through its Execute
		/// method.
		/// </summary>
		private static ConnectionPoolClass FConnectionPool = null;

		/// <summary>
		/// Holds the saved profiles and is rebuilt by ConstructDataTable on each
		/// RetrieveConnectionProfile. Callers normally receive a Copy, so their edits do not reach
		/// it.
		/// </summary>
		private static DataTable FConnectionTable = null;

		/// <summary>
		/// Raised after a successful connection in SubmitConnectionCommand or CheckAndGetProfile.
		/// The static constructor subscribes a private handler that outside code cannot reference,
		/// so the event always has at least that subscriber and the null checks pass.
		/// </summary>
		public static event void_ConnectionProfile OnConnected;

		public delegate void void_ConnectionProfile(ConnectionProfile aProfile);

		/// <summary>
		/// FAILED, DONE and CANCEL are the result codes used throughout the connection methods.
		/// CANCEL marks a user who declined the plan-table dialog.
		/// </summary>
		public const int FAILED = -1;

		public const int DONE = 0;

		public const int CANCEL = 2;

		private const string REGSOFTWARE = "SOFTWARE";

		private const string REGORACLE = "ORACLE";

		public static bool bolShowOracleClientMsg = false;

		/// <summary>
		/// Set false by IsErrorFound when the license prompt is refused and set true again by
		/// CheckAndGetProfile on DONE or CANCEL. SubmitConnectionCommand raises OnConnected only
		/// while it is true.
		/// </summary>
		private static bool bolValidLicense = true;

		/// <summary>
		/// Becomes true once CheckAndGetProfile has opened the QAIT_Profile connection
		/// successfully. Later calls then skip that extra NewConnection.
		/// </summary>
		private static bool bolNewedConnection = false;

        /// <summary>
        /// Passed to the licensing form by PromptLicense.
        /// </summary>
        public static string LanguageName_ForApplication;

        /// <summary>
        /// Oracle home of the first connected profile that reports a non-blank one. The OnConnected
        /// handler fills it, and GetConnectedConnectionDescriptions prints it.
        /// </summary>
        private static string SupportInfo_OracleHomeCurrent = null;

        /// <summary>
        /// Client homes listed when the type is initialized. Null when GetOracleHome failed or its
        /// reply listed no homes.
        /// </summary>
        private static OracleHome[] SupportInfo_OracleHomeAll = null;

        #endregion

        /// <summary>
        /// Runs before the first use of any member. It wires the support-info handler and then
        /// queries the pool for Oracle homes, so the pool object is normally created here.
        /// </summary>
        static TConnectionManager()
		{
			OnConnected += new void_ConnectionProfile(TConnectionManager_OnConnected);
            ZenmeMex.Oracle.ConnectionPoolWrapper.TConnectionManager.GetSupportBundleOracleHomeInfo();
        }


        /// <summary>
        /// Refreshes SupportInfo_OracleHomeAll from the pool and discards the Enabled flag.
        /// Exceptions are only logged because this runs from the static constructor. An exception
        /// escaping there would surface as a TypeInitializationException on every later use of the
        /// class.
        /// </summary>
        public static void GetSupportBundleOracleHomeInfo()
        {
		    try
		    {
                bool tempBool;
                GetOracleHome(out tempBool, out SupportInfo_OracleHomeAll);
            }
            catch (Exception ex)
            {
                TBaseLogMessage.SendException(LogCategory.ConnectionControl, ex);
            }
        }

        /// <summary>
        /// Records the current home only once. After the field holds a non-blank value, later
        /// connections skip the extra RequestConnectInformation round trip, and a failure here is
        /// logged without affecting the connection.
        /// </summary>
        private static void TConnectionManager_OnConnected(ConnectionProfile aProfile)
        {
            if (string.IsNullOrWhiteSpace(SupportInfo_OracleHomeCurrent))
            {
                try
                {
                    {
                        // Works on a local copy, so the ref writes made by RequestLoginInfo stay
                        // out of the event argument.
                        ConnectionProfile profile = aProfile;
                        RequestLoginInfo(ref profile);
                        if (!string.IsNullOrWhiteSpace(profile.OraHome))
                        {
                            SupportInfo_OracleHomeCurrent = profile.OraHome;
                        }
                    }
                }
                catch (Exception ex)
                {
                    TBaseLogMessage.SendException(LogCategory.ConnectionControl, ex);
                }
            }
        }

        /// <summary>
        /// Builds a plain-text support block: a header, the current home, then one group of lines
        /// per recognized home, each followed by a blank line. Returns an empty string when no
        /// homes are known. If building throws, the exception is only logged and whatever text was
        /// built so far is returned.
        /// </summary>
        public static string GetConnectedConnectionDescriptions()
        {
            StringBuilder content = new StringBuilder();

            try
            {
                if (SupportInfo_OracleHomeAll != null && SupportInfo_OracleHomeAll.Length > 0)
                {
                    content.AppendLine(rcCommon.StarLine);
                    content.AppendLine(rcCommon.ConnectionInformation);
                    content.AppendLine(rcCommon.StarLine);
                    // A null current home adds nothing after the label, because string
                    // concatenation treats null as empty.
                    content.AppendLine(rcConnectionSupportInfo.Item_CurrentOracleHome + SupportInfo_OracleHomeCurrent);
                    content.AppendLine();
                    content.AppendLine(rcConnectionSupportInfo.Title_RecognizedOracleClients);
                    foreach (OracleHome item in SupportInfo_OracleHomeAll)
                    {
                        content.AppendLine(rcConnectionSupportInfo.Item_HomeName + item.HomeName);
                        content.AppendLine(rcConnectionSupportInfo.Item_ClientVersion + item.ClientVersion);
                        content.AppendLine(rcConnectionSupportInfo.Item_CurrentHome + item.CurrentHome);
                        content.AppendLine(rcConnectionSupportInfo.Item_DefaultHome + item.DefaultHome);
                        content.AppendLine(rcConnectionSupportInfo.Item_InstantClient + item.InstantClient);
                        content.AppendLine(rcConnectionSupportInfo.Item_NLS_Lang + item.NLS_Lang);
                        content.AppendLine(rcConnectionSupportInfo.Item_OracleDefault + item.OracleDefault);
                        content.AppendLine(rcConnectionSupportInfo.Item_ValidHome + item.ValidHome);
                        content.AppendLine();
                    }
                    content.AppendLine();
                }
            }
            catch (Exception ex)
            {
                TBaseLogMessage.SendException(LogCategory.ConnectionControl, ex);
            }
            return content.ToString();
        }

        #region Methods

        /// <summary>
        /// Shows the modal profile-check form, owned by the main form when one exists, and returns
        /// that form's result code. The form receives aDBVersion by ref and may fill it.
        /// </summary>
        private static int CheckConnProfile(string[] aList, DataTable dtCheckProfiles, ConnectionProfile[] aProfileList, ref string[] aDBVersion)
		{
            using (frmCheckProfiles frmCheckProfile = new frmCheckProfiles())
            {
                if (MainChildForm.Form != null)
                {
                    frmCheckProfile.Owner = MainChildForm.Form;
                }
                return frmCheckProfile.CheckProfileStringList(aList, aProfileList, dtCheckProfiles, ref aDBVersion);
            }
		}

		private delegate void CheckConnStatusHandler(string aConnectString, bool aSingleConnect);

		/// <summary>
		/// When the main form's handle exists, the work is marshalled onto its UI thread with a
		/// synchronous Invoke, because WinForms windows belong to the thread that created them.
		/// Otherwise the form is shown on the calling thread.
		/// </summary>
		private static void CheckConnStatus(string aConnectString, bool aSingleConnect)
		{
			if ((MainChildForm.Form != null) && (MainChildForm.Form.IsHandleCreated))
			{
				MainChildForm.Form.Invoke(new CheckConnStatusHandler(CheckConnStatusProc), aConnectString, aSingleConnect);
				return;
			}
			else
			{
				CheckConnStatusProc(aConnectString, aSingleConnect);
				return;
			}
		}

		/// <summary>
		/// Shows the status form without blocking and forces an immediate paint with Refresh. The
		/// finally block closes the window even if showing or painting throws.
		/// </summary>
		private static void CheckConnStatusProc(string aConnectString, bool aSingleConnect)
		{
            using (frmConnectStatus StatusForm = new frmConnectStatus(aConnectString, aSingleConnect))
            {
                try
                {
                    if (MainChildForm.Form != null)
                    {
                        StatusForm.Owner = MainChildForm.Form;
                    }
                    StatusForm.Show();
                    StatusForm.Refresh();
                }
                finally
                {
                    StatusForm.Close();
                }
            }
		}

		#region XML structure related

		/// <summary>
		/// Opens the Command root with Name and Type attributes and leaves it open. Callers add
		/// child elements after it, and XmlWriter.Close in the CommandXML helpers ends the root.
		/// </summary>
		private static void CreateRootNode(string aCommand, ref XmlWriter aWriter)
		{
			aWriter.WriteStartElement("Command");
			aWriter.WriteAttributeString("Name", aCommand);
			aWriter.WriteAttributeString("Type", "Oracle");
		}


		/// <summary>
		/// Writes one Connection element. Flags and settings go into attributes, and each text
		/// field goes into an HtmlEncoded CDATA child that the readers HtmlDecode.
		/// InstantClientPath is written only for instant-client profiles.
		/// </summary>
		private static void CreateConnectionProfileNode(ConnectionProfile aProfile, ref XmlWriter _Writer)
		{
			string strPassword;

			string strHomePath;
			string aUserName = "";

			// The user name here only salts the password encryption. Without a LoginName it is cut
			// from the profile string between a fixed-length prefix and '@'. Example: in
			// "ConnectionProfile_SCOTT@ORCL" the prefix is 18 characters and '@' is at index 23,
			// so Substring(18, 5) gives "SCOTT". The prefix is skipped by its length and is not
			// compared.
			if (string.IsNullOrEmpty(aProfile.LoginName))
			{
				if (!string.IsNullOrEmpty(aProfile.ProfileString))
				{
					string profilePrefix = @"ConnectionProfile_";

                    int atIndex = 0;
                    atIndex = aProfile.ProfileString.IndexOf("@");

                    if (atIndex != -1)
                    {
                        aUserName = aProfile.ProfileString.Substring(profilePrefix.Length, atIndex - profilePrefix.Length);
                    }
				}
			}
			else
			{
				aUserName = aProfile.LoginName;
			}

			strHomePath = aProfile.OraHome;

			_Writer.WriteStartElement("Connection");
			_Writer.WriteAttributeString("Home", strHomePath);
			_Writer.WriteAttributeString("SaveHome", aProfile.SaveHome.ToString());
			_Writer.WriteAttributeString("Mode", aProfile.ConnectAs.ToString());
			_Writer.WriteAttributeString("Save", aProfile.SavePin.ToString());
			_Writer.WriteAttributeString("OverrideSavePin", aProfile.OverrideSavePin.ToString());
			_Writer.WriteAttributeString("Method", aProfile.ConnectMethod.ToString());
			_Writer.WriteAttributeString("InstantClient", aProfile.InstantClient.ToString());

			_Writer.WriteStartElement("User");
			// The User element carries LoginName itself, which can be empty even when aUserName
			// was derived from the profile string.
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.LoginName));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("Password");
			// The pin is encrypted with aUserName as salt. RequestLoginInfo later decrypts it with
			// the LoginName returned by the pool, so both must name the same user for the pin to
			// round-trip.
			strPassword = ZenmeMex.Oracle.ConnectionPoolWrapper.TConnectionManager.Encryption(aUserName, aProfile.Pin, true);
			_Writer.WriteCData(TXMLOperator.HtmlEncode(strPassword));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("Server");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.Host));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("Profile");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.ProfileString));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("Host");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.DirectHost));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("ServiceName");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.ServiceName));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("SID");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.SID));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("Port");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.Port));
			_Writer.WriteEndElement();

			_Writer.WriteStartElement("LDAP");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.LDAPDesc));
			_Writer.WriteEndElement();

			// The path element is omitted for non-instant-client profiles, so a reader gets an
			// empty string for it.
			if (aProfile.InstantClient)
			{
				_Writer.WriteStartElement("InstantClientPath");
				_Writer.WriteCData(ZenmeMex.Common.TXMLOperator.HtmlEncode(aProfile.InstantClientPath));
				_Writer.WriteEndElement();
			}

			_Writer.WriteEndElement();
		}

		/// <summary>
		/// Privilege requests identify the connection by its ProfileString alone.
		/// </summary>
		private static void CreateConnectionPrivilegeNode(ConnectionProfile aProfile, ref XmlWriter _Writer)
		{
			_Writer.WriteStartElement("Connection");
			_Writer.WriteStartElement("Profile");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.ProfileString));
			_Writer.WriteEndElement();
			_Writer.WriteEndElement();
		}

		/// <summary>
		/// Adds the tablespace and table name the user chose for the CreatePlanTable command.
		/// </summary>
		private static void CreateConnectionPlanTableNode(ConnectionProfile aProfile, ref XmlWriter _Writer)
		{
			_Writer.WriteStartElement("Connection");
			_Writer.WriteStartElement("Profile");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.ProfileString));
			_Writer.WriteEndElement();
			_Writer.WriteStartElement("TableSpace");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.TableSpace));
			_Writer.WriteEndElement();
			_Writer.WriteStartElement("PlanTableName");
			_Writer.WriteCData(TXMLOperator.HtmlEncode(aProfile.PlanTableName));
			_Writer.WriteEndElement();
			_Writer.WriteEndElement();
		}

		#endregion

		#region Xml reader

		/// <summary>
		/// Reads the reply's command name. A root without a Name attribute throws an exception
		/// whose message is the whole reply XML, so a malformed reply surfaces with its content.
		/// </summary>
		private static string GetXmlCommand(SecurityXmlDocument aDocument)
		{
			string strCommand = "";

			if (aDocument.DocumentElement.Attributes.GetNamedItem("Name") == null)
			{
				throw new Exception(aDocument.InnerXml);
			}
			strCommand = aDocument.DocumentElement.Attributes["Name"].Value;
			return strCommand;

		}

		/// <summary>
		/// Reads an attribute from the aIndex-th direct child of the root. An index past the end or
		/// a missing attribute gives an empty string. That is why callers compare ToUpper() with
		/// "TRUE": a missing flag reads as false.
		/// </summary>
		private static string GetXmlAttribute(SecurityXmlDocument aDocument, int aIndex, string aAttribute)
		{
			XmlElement elementRoot;
			string strResult = "";

			elementRoot = aDocument.DocumentElement;
			if (aIndex < elementRoot.ChildNodes.Count && (elementRoot.ChildNodes[aIndex].Attributes.GetNamedItem(aAttribute) != null))
			{
				strResult = elementRoot.ChildNodes[aIndex].Attributes[aAttribute].Value;
			}
			return strResult;

		}

		/// <summary>
		/// Returns the value of the first child named NodeName under the aIndex-th root child.
		/// CDATA content is HtmlDecoded to undo the HtmlEncode applied when writing, and any other
		/// first child is returned raw. A missing index or node gives an empty string.
		/// </summary>
		private static string GetConnectionNodeValue(SecurityXmlDocument aDocument, int aIndex, string NodeName)
		{
			XmlElement elementRoot;
			string strResult = "";

			elementRoot = aDocument.DocumentElement;
			if (aIndex < elementRoot.ChildNodes.Count)
			{
				for (int i = 0; i < elementRoot.ChildNodes[aIndex].ChildNodes.Count; i++)
				{
					if (elementRoot.ChildNodes[aIndex].ChildNodes[i].Name == NodeName)
					{
						if (elementRoot.ChildNodes[aIndex].ChildNodes[i].NodeType == XmlNodeType.Element)
						{
							if (elementRoot.ChildNodes[aIndex].ChildNodes[i].FirstChild.NodeType == XmlNodeType.CDATA)
							{
								strResult = TXMLOperator.HtmlDecode(elementRoot.ChildNodes[aIndex].ChildNodes[i].FirstChild.Value);
							}
							else
							{
								strResult = elementRoot.ChildNodes[aIndex].ChildNodes[i].FirstChild.Value;
							}
						}
						else
						{
							strResult = elementRoot.ChildNodes[aIndex].ChildNodes[i].Value;
						}
						return strResult;
					}
				}
			}
			return strResult;
		}

		/// <summary>
		/// Searches the root's direct children instead of a Connection node. The loop does not stop
		/// at a match, so when several children share the name the last one wins. Matching elements
		/// whose first child is not CDATA contribute nothing.
		/// </summary>
		private static string GetXmlNodeValue(SecurityXmlDocument aDocument, string NodeName)
		{
			string strResult = "";
			XmlElement elementRoot;

			elementRoot = aDocument.DocumentElement;
			if (elementRoot.HasChildNodes)
			{
				for (int i = 0; i < elementRoot.ChildNodes.Count; i++)
				{
					if (elementRoot.ChildNodes[i].Name == NodeName)
					{
						if (elementRoot.ChildNodes[i].NodeType == XmlNodeType.Element)
						{
							if (elementRoot.ChildNodes[i].FirstChild.NodeType == XmlNodeType.CDATA)
							{
								strResult = TXMLOperator.HtmlDecode(elementRoot.ChildNodes[i].FirstChild.Value);
							}
						}
						else
						{
							strResult = elementRoot.ChildNodes[i].Value;
						}
					}
				}
			}
			return strResult;
		}

		/// <summary>
		/// Collects every SubNodeName grandchild under each NodeName child of the aIndex-th root
		/// child, in document order. IsErrorFound uses it to read the tablespace list offered in
		/// the plan-table dialog.
		/// </summary>
		private static List<string> GetXmlSubNodeValue(SecurityXmlDocument aDocument, int aIndex, string NodeName, string SubNodeName)
		{
			List<string> Result = new List<string>();
			XmlElement elementRoot;

			elementRoot = aDocument.DocumentElement;
			if (aIndex < elementRoot.ChildNodes.Count)
			{
				for (int i = 0; i < elementRoot.ChildNodes[aIndex].ChildNodes.Count; i++)
				{
					if (elementRoot.ChildNodes[aIndex].ChildNodes[i].Name == NodeName)
					{
						for (int j = 0; j < elementRoot.ChildNodes[aIndex].ChildNodes[i].ChildNodes.Count; j++)
						{
							if (elementRoot.ChildNodes[aIndex].ChildNodes[i].ChildNodes[j].Name == SubNodeName)
							{
								if (elementRoot.ChildNodes[aIndex].ChildNodes[i].ChildNodes[j].NodeType == XmlNodeType.Element)
								{
									if (elementRoot.ChildNodes[aIndex].ChildNodes[i].ChildNodes[j].FirstChild.NodeType == XmlNodeType.CDATA)
									{
										Result.Add(TXMLOperator.HtmlDecode(elementRoot.ChildNodes[aIndex].ChildNodes[i].ChildNodes[j].FirstChild.Value));
									}
								}
								else
								{
									Result.Add(elementRoot.ChildNodes[aIndex].ChildNodes[i].ChildNodes[j].Value);
								}
							}
						}
					}
				}
			}
			return Result;
		}
		#endregion

		#region ConnectionPool COM related

		/// <summary>
		/// Creates the pool object on first use. All later commands reuse that instance until
		/// FreeConnectionPool sets it back to null.
		/// </summary>
		private static void InitializeCOMReference()
		{
			if (FConnectionPool == null)
			{
				FConnectionPool = new ConnectionPoolClass();
			}
			if (FConnectionPool == null)
			{
				throw new Exception(ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.FailedToInitializeConnectionPoolCom);
			}
			return;

		}
		#endregion

		#region DataTable related

		/// <summary>
		/// Defines the column layout shared by the profile cache and the error table. It does
		/// nothing when the table already exists, so existing columns, including a ConnectAsDisplay
		/// column added later, are kept.
		/// </summary>
		private static void InitializeDataTable(ref DataTable aDataTableGrid, string aDataTableName)
		{
			if (aDataTableGrid == null)
			{
				aDataTableGrid = new DataTable(aDataTableName);
				aDataTableGrid.Columns.Add("LoginName", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_LOGIN_NAME;
				aDataTableGrid.Columns.Add("Password", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_PIN;
				aDataTableGrid.Columns.Add("Host", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_HOST;
				aDataTableGrid.Columns.Add("ConnectAs", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_CONNECTAS;
				aDataTableGrid.Columns.Add("SavePassword", typeof(bool)).Caption = rsConnectionPoolCommon.DTCC_SAVEPIN;
				aDataTableGrid.Columns.Add("LookupDisplay", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_LOOKUP_DISPLAY;
				aDataTableGrid.Columns.Add("Message", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_MESSAGE;
				aDataTableGrid.Columns.Add("Privileges", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_PRIVILEGES;
				aDataTableGrid.Columns.Add("Method", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_CONNECTMETHOD;
				aDataTableGrid.Columns.Add("OracleHome", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_ORACLEHOME;

				DataColumn defHome = aDataTableGrid.Columns.Add("DefaultHome", typeof(string));
				defHome.Caption = rsConnectionPoolCommon.DTCC_DEFAULTHOME;
				 
				// This is the only column added here without a caption.
				aDataTableGrid.Columns.Add("ProfileString", typeof(string));

				aDataTableGrid.Columns.Add("ErrorMessage", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_ERRORMESSAGE;
				aDataTableGrid.Columns.Add("InstantClient", typeof(bool)).Caption = "InstantClient";
				aDataTableGrid.Columns.Add("LastConnectionTime", typeof(DateTime)).Caption = rsConnectionPoolCommon.DTCC_LASTCONNECTIONTIME;

				aDataTableGrid.Columns.Add("InstantClientPath", typeof(string)).Caption = "InstantClientPath";

				aDataTableGrid.Columns.Add("LDAPDesc", typeof(string)).Caption = rsConnectionPoolCommon.DTCC_LDAPDESC;
			}
		}

		/// <summary>
		/// Rebuilds the cache from a ReturnConnectionProfile reply. All rows are cleared, then one
		/// row is added per Connection node. Values are read from the i-th root child for each
		/// node, so the Connection nodes must be the root's direct children in order.
		/// </summary>
		private static void ConstructDataTable(SecurityXmlDocument aDocument)
		{
			int i;
			XmlNodeList aNodeList;
			ConnectionProfile tmpConnProfile;
            // LastConnectionTime text is parsed with an English culture whose date patterns are
            // set to day-first order, so stored values must use day/month/year.
            System.Globalization.CultureInfo fr = new System.Globalization.CultureInfo(1033);
            fr.DateTimeFormat.FullDateTimePattern = "d/MM/yyyy h:mm:ss";
            fr.DateTimeFormat.ShortDatePattern = "d/MM/yyyy";

            InitializeDataTable(ref FConnectionTable, "QuestInternalDataTable");

			aNodeList = aDocument.DocumentElement.GetElementsByTagName("Connection");
			FConnectionTable.Rows.Clear();
			if (aNodeList.Count > 0)
			{
				// A single value instance is reused for every row. AddDataTableRow takes it by
				// value, and every field that method stores is reassigned on each pass, so no
				// value carries over from one row to the next.
				tmpConnProfile = new ConnectionProfile();
				for (i = 0; i < aNodeList.Count; i++)
				{
					// Pins are never loaded into the cache, so the Password column is empty in
					// every row.
					tmpConnProfile.Pin = "";
					tmpConnProfile.ConnectAs = ConnectionProfile.ParseConnectMode(GetXmlAttribute(aDocument, i, "Mode").ToUpper());
					// Enum.Parse throws when Method is missing or is not an OraConnectMethod name,
					// which aborts the whole rebuild.
					tmpConnProfile.ConnectMethod = (OraConnectMethod)Enum.Parse(typeof(OraConnectMethod), GetXmlAttribute(aDocument, i, "Method").ToUpper());
					tmpConnProfile.OraHome = GetXmlAttribute(aDocument, i, "Home");

					// SaveHome is filled from the DefaultHome attribute of the reply.
					if (GetXmlAttribute(aDocument, i, "DefaultHome").ToUpper() == "TRUE")
					{
						tmpConnProfile.SaveHome = true;
					}
					else
					{
						tmpConnProfile.SaveHome = false;
					}

					if (GetXmlAttribute(aDocument, i, "Save").ToUpper() == "TRUE")
					{
						tmpConnProfile.SavePin = true;
					}
					else
					{
						tmpConnProfile.SavePin = false;
					}

					tmpConnProfile.PrivilegeUser = GetXmlAttribute(aDocument, i, "Privileges");

					if (GetXmlAttribute(aDocument, i, "InstantClient").ToUpper() == "TRUE")
					{
						tmpConnProfile.InstantClient = true;
					}
					else
					{
						tmpConnProfile.InstantClient = false;
					}

					tmpConnProfile.LoginName = GetConnectionNodeValue(aDocument, i, "User");
					tmpConnProfile.Host = GetConnectionNodeValue(aDocument, i, "Server");
					tmpConnProfile.ProfileString = GetConnectionNodeValue(aDocument, i, "Profile");
					tmpConnProfile.DirectHost = GetConnectionNodeValue(aDocument, i, "Host");
					tmpConnProfile.ServiceName = GetConnectionNodeValue(aDocument, i, "ServiceName");
					tmpConnProfile.SID = GetConnectionNodeValue(aDocument, i, "SID");
					tmpConnProfile.Port = GetConnectionNodeValue(aDocument, i, "Port");
					tmpConnProfile.ErrorMessage = GetConnectionNodeValue(aDocument, i, "Message");
					tmpConnProfile.LDAPDesc = GetConnectionNodeValue(aDocument, i, "LDAP");

					tmpConnProfile.InstantClientPath = GetConnectionNodeValue(aDocument, i, "InstantClientPath");

					// DateTime.TryParse sets the field to MinValue when parsing fails.
					// AddDataTableRow then stores DBNull for that value.
					tmpConnProfile.LastConnectionTime = DateTime.MinValue;
                    DateTime.TryParse(GetConnectionNodeValue(aDocument, i, "LastConnectionTime"), fr.DateTimeFormat, System.Globalization.DateTimeStyles.None, out tmpConnProfile.LastConnectionTime);
					AddDataTableRow(tmpConnProfile, ref FConnectionTable);
				}
			}
		}

		/// <summary>
		/// Fills LookupDisplay, the text shown for a profile, from resource format strings. The
		/// template depends on the connect method and on whether the mode is anything other than
		/// NORMAL. Example: TNS with SYSDBA uses the ConectAs template with login, host, the
		/// ConnectAs label and "SYSDBA". A method outside the four cases keeps the plain
		/// "login@host" form.
		/// </summary>
		private static void BuildConnectString(ref ConnectionProfile aProfile)
		{
			string strConnectString = aProfile.LoginName + "@" + aProfile.Host;
			switch (aProfile.ConnectMethod)
			{
				case OraConnectMethod.TNS:
					if (aProfile.ConnectAs != OraConnectMode.NORMAL)
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_ConectAs, aProfile.LoginName, aProfile.Host, rsConnectionPoolCommon.ConnectAs, aProfile.ConnectAs.ToString());
					}
					else
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost, aProfile.LoginName, aProfile.Host);
					}
					break;
				case OraConnectMethod.DIRECT:
					if (aProfile.ConnectAs != OraConnectMode.NORMAL)
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_ConectAs_UsingDirectConnect, aProfile.LoginName, aProfile.Host, rsConnectionPoolCommon.ConnectAs, aProfile.ConnectAs.ToString(), aProfile.ServiceName);
					}
					else
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_UsingDirect, aProfile.LoginName, aProfile.Host, aProfile.ServiceName);
					}
					break;
				case OraConnectMethod.DIRECTSID:
					if (aProfile.ConnectAs != OraConnectMode.NORMAL)
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_ConectAs_UsingDirectConnect_SessionID, aProfile.LoginName, aProfile.Host, rsConnectionPoolCommon.ConnectAs, aProfile.ConnectAs.ToString(), aProfile.SID, aProfile.Port);
					}
					else
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_UsingDirect_SessionID, aProfile.LoginName, aProfile.Host, aProfile.SID, aProfile.Port);
					}
					break;
				case OraConnectMethod.LDAP:
					if (aProfile.ConnectAs != OraConnectMode.NORMAL)
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_ConectAs_UsingLDAP, aProfile.LoginName, aProfile.Host, rsConnectionPoolCommon.ConnectAs, aProfile.ConnectAs.ToString(), aProfile.LDAPDesc, rsConnectionPoolCommon.ConnectionMethod_LDAP);
					}
					else
					{
						strConnectString = string.Format(rsConnectionPoolCommon.ConnString_LoginNameAtHost_UsingLDAP, aProfile.LoginName, aProfile.Host, rsConnectionPoolCommon.ConnectionMethod_LDAP);
					}
					break;
			}
			aProfile.LookupDisplay = strConnectString;
		}

		/// <summary>
		/// Adds one row built from a profile copy. BuildConnectString runs first so LookupDisplay
		/// is current. The DefaultHome column receives the SaveHome flag, converted into the string
		/// column.
		/// </summary>
		private static void AddDataTableRow(ConnectionProfile aProfile, ref DataTable aDataTable)
		{
			DataRow aRow = aDataTable.NewRow();

			BuildConnectString(ref aProfile);

			aRow["LoginName"] = aProfile.LoginName;
			aRow["Password"] = aProfile.Pin;
			aRow["Host"] = aProfile.Host;
			aRow["ConnectAs"] = aProfile.ConnectAs.ToString();
			aRow["SavePassword"] = aProfile.SavePin;
			aRow["LookupDisplay"] = aProfile.LookupDisplay;
			aRow["ProfileString"] = aProfile.ProfileString;
			aRow["Message"] = aProfile.ErrorMessage;
			aRow["Privileges"] = aProfile.PrivilegeUser;
			aRow["Method"] = aProfile.ConnectMethod.ToString();
			aRow["OracleHome"] = aProfile.OraHome;
			aRow["DefaultHome"] = aProfile.SaveHome;
			aRow["LDAPDesc"] = aProfile.LDAPDesc;

			// A null ErrorMessage is stored as empty in the ErrorMessage column, while the Message
			// column takes the value as it is.
			if (aProfile.ErrorMessage != null)
			{
				aRow["ErrorMessage"] = aProfile.ErrorMessage;
			}
			else
			{
				aRow["ErrorMessage"] = string.Empty;
			}

			aRow["InstantClient"] = aProfile.InstantClient;
			aRow["InstantClientPath"] = aProfile.InstantClientPath;

			if (aProfile.LastConnectionTime == DateTime.MinValue)
			{
				aRow["LastConnectionTime"] = DBNull.Value;
			}
			else
			{
				aRow["LastConnectionTime"] = aProfile.LastConnectionTime;
			}

			aDataTable.Rows.Add(aRow);
		}

		/// <summary>
		/// Shows the plan-table dialog. On OK it asks the pool to create the table in the chosen
		/// tablespace, and returns false if any Connection in the reply reports Success FALSE,
		/// copying that node's Message into the profile.
		/// </summary>
		private static bool CreatePlanTable(ref ConnectionProfile aProfile, string aTableName, string aTableScript, List<string> aTablespaceList)
		{
			bool bolResult = true;
			using (frmCreatePlanTable PlanTable = new frmCreatePlanTable(aTableName, aTablespaceList, aTableScript))
			{
				try
				{
					PlanTable.ShowDialog();
					if (PlanTable.DialogResult == DialogResult.OK)
					{
						aProfile.TableSpace = PlanTable.TableSpace;
						aProfile.PlanTableName = aTableName;
						string xmlCommand;
						xmlCommand = CommandXMLWithPlanTable("CreatePlanTable", aProfile);
						InitializeCOMReference();
						if (FConnectionPool != null)
						{
							string strResult;
							strResult = FConnectionPool.Execute(xmlCommand);
							SecurityXmlDocument doc = new SecurityXmlDocument();

							doc.LoadXml(strResult);
							if (GetXmlCommand(doc) == "ReturnCreatePlanTable")
							{
								XmlNodeList aNodeList;
								aNodeList = doc.DocumentElement.GetElementsByTagName("Connection");
								if (aNodeList.Count > 0)
								{
									for (int i = 0; i < aNodeList.Count; i++)
									{
										if (GetXmlAttribute(doc, i, "Success").ToUpper() == "FALSE")
										{
											aProfile.ErrorMessage = GetConnectionNodeValue(doc, i, "Message");
											bolResult = false;
										}
									}
								}
							}
						}
					}
					else
					{
						// The cleared message is how IsErrorFound tells a user cancel apart from a
						// failure when it chooses between CANCEL and FAILED.
						aProfile.ErrorMessage = "";
						bolResult = false;
					}
					return bolResult;
				}
				finally
				{
					PlanTable.Dispose();
				}
			}
		}

		/// <summary>
		/// Merges a pool reply into aProfile, matching each Connection node to the profile at the
		/// same index, and returns DONE, FAILED or CANCEL. Profiles that fail are refilled from the
		/// reply and marked not valid. Profiles that pass get an empty message and are marked
		/// valid.
		/// </summary>
		private static int IsErrorFound(ref ConnectionProfile[] aProfile, SecurityXmlDocument aDocument)
		{
			int result = TConnectionManager.DONE;
			bool bolResult = true;
			bool bolTableResult = true;
			int i;
			string tmpPlanTableName;
			string tmpPlanTableScript;
			List<string> tmpTableSpaceList;

			XmlNodeList aNodeList;
			aNodeList = aDocument.DocumentElement.GetElementsByTagName("Connection");
			if (aNodeList.Count > 0)
			{
				// Only the first node can request the license prompt, and its key and site message
				// are passed on. If the prompt is refused, every profile in the loop below fails,
				// because bolResult stays false.
				if (GetXmlAttribute(aDocument, 0, "PromptLicense").ToUpper() == "TRUE")
				{
					string tmpKey;
					string tmpSiteMsg;
					tmpKey = GetXmlAttribute(aDocument, 0, "LicenseKey");
					tmpSiteMsg = GetXmlAttribute(aDocument, 0, "SiteMessage");
					bolResult = TConnectionManager.PromptLicense(tmpKey, tmpSiteMsg);
					if (!bolResult)
					{
						aProfile[0].ErrorMessage = rsConnectionPoolCommon.INVALIDLICENSE;
						bolValidLicense = false;
					}
					else
					{
						bolValidLicense = true;
					}
				}
				// A failing node sets result, and a later success never resets it, so one failure
				// makes the whole call fail. Example: nodes reporting Success TRUE, FALSE, TRUE
				// give FAILED overall.
				for (i = 0; i < aNodeList.Count; i++)
				{
					if (GetXmlAttribute(aDocument, i, "AskToCreatePlanTable").ToUpper() == "TRUE")
					{
						tmpPlanTableName = GetConnectionNodeValue(aDocument, i, "PlanTableName");
						tmpPlanTableScript = GetConnectionNodeValue(aDocument, i, "PlanTableScript");
						tmpTableSpaceList = GetXmlSubNodeValue(aDocument, i, "TableSpaces", "TableSpace");
						bolTableResult = CreatePlanTable(ref aProfile[i], tmpPlanTableName, tmpPlanTableScript, tmpTableSpaceList);
					}

					// A profile fails when its plan table was not created, when the pool reports
					// Success FALSE, or when the license was refused.
					if (!bolTableResult || GetXmlAttribute(aDocument, i, "Success").ToUpper() == "FALSE" || !bolResult)
					{
						aProfile[i].ConnectAs = ConnectionProfile.ParseConnectMode(GetXmlAttribute(aDocument, i, "Mode").ToUpper());
						aProfile[i].OraHome = GetXmlAttribute(aDocument, i, "Home");
						if (GetXmlAttribute(aDocument, i, "DefaultHome").ToUpper() == "TRUE")
						{
							aProfile[i].SaveHome = true;
						}
						else
						{
							aProfile[i].SaveHome = false;
						}
						if (GetXmlAttribute(aDocument, i, "Save").ToUpper() == "TRUE")
						{
							aProfile[i].SavePin = true;
						}
						else
						{
							aProfile[i].SavePin = false;
						}
						aProfile[i].LoginName = GetConnectionNodeValue(aDocument, i, "User");
						aProfile[i].Host = GetConnectionNodeValue(aDocument, i, "Server");
						aProfile[i].ProfileString = GetConnectionNodeValue(aDocument, i, "Profile");
                        
                        // The pool's error text is used only when neither the plan-table step nor
                        // the license step already supplied a message. With a non-blank ErrorCode,
                        // the first Parameter child becomes one TArgMsg. A parameterCode attribute
                        // gives a message code plus an optional argument; otherwise the node's
                        // text is a literal argument. TWinErrHandler then builds the final message
                        // from the code and arguments.
                        if (bolTableResult && bolResult)
                        {
                            XmlNode returnNode = aNodeList.Item(i);
                            XmlAttribute errorCode = returnNode.Attributes["ErrorCode"];
                            if (errorCode != null)
                            {
                                string exceptionCode = errorCode.Value;
                                if (!string.IsNullOrWhiteSpace(exceptionCode))
                                {
                                    XmlNode parameterNode = null;
                                    foreach (XmlNode item in returnNode.ChildNodes)
                                    {
                                        if (item.Name == "Parameter")
                                        {
                                            parameterNode = item;
                                            break;
                                        }
                                    }
                                    XmlAttribute parameterCodeAttribute = parameterNode.Attributes["parameterCode"];
                                    string parameterCode = parameterCodeAttribute != null ? parameterCodeAttribute.Value : null;
                                    string parameterValue = parameterNode.FirstChild != null ? TXMLOperator.HtmlDecode(parameterNode.FirstChild.Value) : null;
                                    List<TArgMsg> msgVariables = new List<TArgMsg>();
                                    
                                    TArgMsg msg = new TArgMsg();
                                    if (!string.IsNullOrEmpty(parameterCode))
                                    {
                                        msg.ArgMsgCode = parameterCode;
                                        if (!string.IsNullOrEmpty(parameterValue))
                                        {
                                            msg.ArgPara = parameterValue;
                                        }
                                    }
                                    else if (parameterNode.FirstChild != null && !string.IsNullOrEmpty(parameterNode.FirstChild.Value))
                                    {
                                        msg.ArgMsgStr = parameterValue;
                                    }
                                    msgVariables.Add(msg);

                                    aProfile[i].ErrorMessage = TWinErrHandler.FormatErrorCodeToMessage(exceptionCode, msgVariables);
                                }
                                else
                                {
                                    aProfile[i].ErrorMessage = GetConnectionNodeValue(aDocument, i, "Message");
                                }
                            }
                            else
                            {
                                aProfile[i].ErrorMessage = GetConnectionNodeValue(aDocument, i, "Message");
                            }
                        }

						aProfile[i].PrivilegeUser = GetXmlAttribute(aDocument, i, "Privileges");
						aProfile[i].LDAPDesc = GetConnectionNodeValue(aDocument, i, "LDAP");
						aProfile[i].Vaild = false;
						result = TConnectionManager.FAILED;
						// An empty message together with a failed plan-table step means the dialog
						// was cancelled, so the result becomes CANCEL instead of FAILED.
						if ((aProfile[i].ErrorMessage == "" && !bolTableResult))
						{
							result = TConnectionManager.CANCEL;
						}
					}
					else
					{
						// Clears any message set earlier, such as the Message that
						// SubmitConnectionCommand copies in before calling.
						aProfile[i].ErrorMessage = "";
						aProfile[i].Vaild = true;
					}
				}
			}
            return result;
		}

		/// <summary>
		/// Writes FullVer for each successful Connection into the slot with the same index.
		/// aDBVersion must have at least as many slots as there are Connection nodes. Slots for
		/// failed nodes are left untouched, and a missing FullVer becomes an empty string.
		/// </summary>
		private static void GetDBVersion(SecurityXmlDocument aDocument, ref string[] aDBVersion)
		{
			XmlNodeList aNodeList;
			aNodeList = aDocument.DocumentElement.GetElementsByTagName("Connection");
			if (aNodeList.Count > 0)
			{
				for (int i = 0; i < aNodeList.Count; i++)
				{
					if (GetXmlAttribute(aDocument, i, "Success").ToUpper() == "TRUE")
					{
						string fullVersion = GetConnectionNodeValue(aDocument, i, "FullVer");
						if (!string.IsNullOrEmpty(fullVersion))
						{
							aDBVersion[i] = fullVersion;
						}
						else
						{
							aDBVersion[i] = string.Empty;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends one profile with aCommand and runs the reply through IsErrorFound using a
		/// one-element array. That array holds a copy, so the FAILED and CANCEL branches copy it
		/// back into aProfile. On DONE the cache is refreshed and copied to aDataTable, and
		/// OnConnected fires while the license is valid.
		/// </summary>
		private static int SubmitConnectionCommand(string aCommand, ref ConnectionProfile aProfile, ref DataTable aDataTable)
		{
			int result = TConnectionManager.FAILED;
			ConnectionProfile[] aList = new ConnectionProfile[1];
			string xmlCommand;
			xmlCommand = CommandXMLWithProfile(aCommand, aProfile);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				string strResult;

				// Only new connections show the status form; ChangeConnection does not.
				if (aCommand == "NewConnection")
				{
					CheckConnStatus(aProfile.Host, true);
				}
				strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();
				
				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnConnectionProfile")
				{
					// Cleared so a failed call leaves no profile string behind. On success it is
					// replaced with the string the pool returns.
					aProfile.ProfileString = "";
					aProfile.ErrorMessage = GetConnectionNodeValue(doc, 0, "Message");
					aProfile.Vaild = false;
					aList[0] = aProfile;
					int aFound = IsErrorFound(ref aList, doc);
					if (aFound == TConnectionManager.DONE)
					{
						aProfile.ProfileString = GetConnectionNodeValue(doc, 0, "Profile");
						TConnectionManager.RetrieveConnectionProfile(ref FConnectionTable);
						aDataTable = FConnectionTable.Copy();
						aProfile.Vaild = true;
						result = TConnectionManager.DONE;
						// Usage statistics are sent only for new connections, using the server's
						// full version from the reply.
						if (OnConnected != null && bolValidLicense)
						{
							if (aCommand == "NewConnection")
							{
								string dbVersion = GetConnectionNodeValue(doc, 0, "FullVer");
								UserStatisticsCollector.Instance.SendTargetSystemProfileEvent(
									TDatabaseType.Oracle,
									dbVersion);
							}
							// The flag is set on the profile before handlers receive it.
							aProfile.NewConnection = true;
							OnConnected(aProfile);
						}
					}
					else if (aFound == TConnectionManager.FAILED)
					{
						aProfile = aList[0];
						// Writes the error into row 0 of the caller's table, and only when that
						// table has rows.
						if (aDataTable.Rows.Count > 0 && aProfile.ErrorMessage != null)
						{
							aDataTable.Rows[0]["ErrorMessage"] = aProfile.ErrorMessage;
						}
					}
					else if (aFound == TConnectionManager.CANCEL)
					{
						aProfile = aList[0];
						result = TConnectionManager.CANCEL;
					}
				}
			}
			return result;

		}

		/// <summary>
		/// Builds a table holding only the profiles that IsErrorFound marked not valid. aTempDT is
		/// created when it is null.
		/// </summary>
		private static void BuildErrorDataTable(ConnectionProfile[] aProfile, ref DataTable aTempDT)
		{
			InitializeDataTable(ref aTempDT, "QuestErrorProfileTemporaryDataTable");
			foreach (ConnectionProfile item in aProfile)
			{
				if (!item.Vaild)
				{
					AddDataTableRow(item, ref aTempDT);
				}
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// The Value child is written only for a non-empty value, so read requests send just the
		/// parameter name.
		/// </summary>
		public static void CreateParameterNode(TParaBase.ParameterKey aKeyName, string aValue, ref XmlWriter _Writer)
		{
			_Writer.WriteStartElement("Parameter");
			_Writer.WriteAttributeString("Name", aKeyName.ToString());
			if (!string.IsNullOrEmpty(aValue))
			{
				_Writer.WriteStartElement("Value");
				_Writer.WriteCData(TXMLOperator.HtmlEncode(aValue));
				_Writer.WriteEndElement();
			}
			_Writer.WriteEndElement();
		}

        /// <summary>
        /// Queries the pool on every access; nothing is cached.
        /// </summary>
        public static LicenseInfo LaunchAppLicenseInfo
        {
            get
            {
                return GetLicenseInfo();
            }
        }

        #region Public Methods

        /// <summary>
        /// Both wrappers use SubmitConnectionCommand. Only the NewConnection command shows the
        /// status form and sends usage statistics.
        /// </summary>
        public static int NewConnection(ref ConnectionProfile aProfile, ref DataTable aDataTable)
		{
			return SubmitConnectionCommand("NewConnection", ref aProfile, ref aDataTable);
		}

        public static int ModifyConnection(ref ConnectionProfile aProfile, ref DataTable aDataTable)
		{
			return SubmitConnectionCommand("ChangeConnection", ref aProfile, ref aDataTable);
		}

		/// <summary>
		/// Returns DONE as soon as the command has been sent; the reply is not inspected.
		/// </summary>
		public static int RemoveConnection(ConnectionProfile aProfile)
		{
			int result = TConnectionManager.FAILED;
			string xmlCommand;
			xmlCommand = CommandXMLWithProfile("RemoveConnection", aProfile);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				FConnectionPool.Execute(xmlCommand);
				result = TConnectionManager.DONE;
			}
			return result;
		}

		/// <summary>
		/// The reply is ignored.
		/// </summary>
		public static void FreeConnection()
		{
			string xmlCommand;
			xmlCommand = CommandXML("FreeConnection");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				FConnectionPool.Execute(xmlCommand);
			}
		}

		public static void FreeConnectionForApplicationExit()
		{
			string xmlCommand;
			xmlCommand = CommandXML("ExitApplication");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				FConnectionPool.Execute(xmlCommand);
			}
		}

		/// <summary>
		/// Rebuilds the cache from the pool and hands it to the caller, adding a ConnectAsDisplay
		/// text column. Returns FAILED and leaves aDataTable unchanged when the pool is missing or
		/// the reply is not ReturnConnectionProfile.
		/// </summary>
		public static int RetrieveConnectionProfile(ref DataTable aDataTable)
		{
			int result = TConnectionManager.FAILED;
			string xmlCommand;
			xmlCommand = CommandXML("RequestConnectionProfile");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				string strResult;
				strResult = FConnectionPool.Execute(xmlCommand);
				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnConnectionProfile")
				{
					ConstructDataTable(doc);
					// DataTable.Equals compares references. When the caller passes the cache
					// itself, as SubmitConnectionCommand does, no copy is made and the display
					// column is added to the cache.
					if (aDataTable == null || !aDataTable.Equals(FConnectionTable))
					{
						aDataTable = FConnectionTable.Copy();
					}
					if (aDataTable != null && aDataTable.Columns.Contains("ConnectAs"))
					{
						if (!aDataTable.Columns.Contains("ConnectAsDisplay"))
						{
							aDataTable.Columns.Add("ConnectAsDisplay");
						}
						// The display text is recomputed for every row on each call, so it stays
						// in step with ConnectAs after a rebuild.
						foreach (DataRow row in aDataTable.Rows)
						{
							row["ConnectAsDisplay"] = ConnectionProfile.ConnectModeStringToDisplayString(row["ConnectAs"].ToString());
						}
					}
					result = TConnectionManager.DONE;
				}
			}
			return result;
		}


        /// <summary>
        /// Checks a set of profiles with one CheckConnection command and returns DONE, FAILED or
        /// CANCEL. Connection state is sampled before anything is opened, so OnConnected and usage
        /// statistics fire only for sets that were not already connected.
        /// </summary>
        public static int CheckAndGetProfile(ref ConnectionProfile[] aProfile, ref DataTable aDataTable, ref string[] aDBVersion)
		{
			int result = TConnectionManager.FAILED;
			string host = "";
			bool showStatus = false;
			bool singleConnect = true;
			
            // The override applies only to a single profile whose string equals
            // QAIT_Profile.ProfileString. As a side effect, QAITOverride writes the override's
            // pin, home and instant-client settings into aProfile[0].
            bool qaitOverride = QAITOverride(aProfile) && !bolNewedConnection;
            bool notConnected = ZenmeMex.Oracle.ConnectionPoolWrapper.TConnectionManager.IsConnected(aProfile, out host, out showStatus, out singleConnect) == TConnectionManager.FAILED;
            if (qaitOverride)
            {
                System.Data.DataTable dt = new System.Data.DataTable();

                ConnectionProfile qaitTempProfile = QAIT_Profile;
                // A pin supplied by the caller is used when the override profile has none. This
                // changes only the local copy, not QAIT_Profile.
                if (!string.IsNullOrWhiteSpace(aProfile[0].Pin) && string.IsNullOrWhiteSpace(qaitTempProfile.Pin))
                {
                    qaitTempProfile.Pin = aProfile[0].Pin;
                }

                // The flag is set only after the override connection actually opens.
                if (ZenmeMex.Oracle.ConnectionPoolWrapper.TConnectionManager.NewConnection(ref qaitTempProfile, ref dt) == TConnectionManager.DONE)
                {
                    bolNewedConnection = true;
                }
            }

			DataTable dtTempDT = null;
			string xmlCommand;
			// Built after QAITOverride, so any overridden fields are sent with the command.
			xmlCommand = CommandXMLWithProfiles("CheckConnection", aProfile);
			InitializeCOMReference();

			if (FConnectionPool != null)
			{
				string strResult;

				// The status form appears only when IsConnected reported the profiles as not
				// connected.
				if (showStatus)
				{
					CheckConnStatus(host, singleConnect);
				}
				strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();
				
				doc.LoadXml(strResult);

				if (GetXmlCommand(doc) == "ReturnConnectionProfile")
				{
					int aFound = IsErrorFound(ref aProfile, doc);
					if (aFound == TConnectionManager.FAILED)
					{
						// On failure the caller's table is replaced with a table holding only the
						// invalid profiles.
						BuildErrorDataTable(aProfile, ref dtTempDT);
						aDataTable = dtTempDT.Copy();
						if (aDataTable != null && aDataTable.Columns.Contains("ConnectAs"))
						{
							if (!aDataTable.Columns.Contains("ConnectAsDisplay"))
							{
								aDataTable.Columns.Add("ConnectAsDisplay");
							}
							foreach (DataRow row in aDataTable.Rows)
							{
								row["ConnectAsDisplay"] = ConnectionProfile.ConnectModeStringToDisplayString(row["ConnectAs"].ToString());
							}
						}
					}
					else if (aFound == TConnectionManager.CANCEL)
					{
						bolValidLicense = true;
						result = TConnectionManager.CANCEL;
					}
					else
					{
						if (aDataTable != null && aDataTable.Columns.Contains("ConnectAs"))
						{
							if (!aDataTable.Columns.Contains("ConnectAsDisplay"))
							{
								aDataTable.Columns.Add("ConnectAsDisplay");
							}
							foreach (DataRow row in aDataTable.Rows)
							{
								row["ConnectAsDisplay"] = ConnectionProfile.ConnectModeStringToDisplayString(row["ConnectAs"].ToString());
							}
						}
						result = TConnectionManager.DONE;
						bolValidLicense = true;
						GetDBVersion(doc, ref aDBVersion);
						// notConnected was sampled before this call opened anything, so profiles
						// that were already connected do not raise OnConnected again.
						if (notConnected && OnConnected != null)
						{
							foreach (string dbVersion in aDBVersion)
							{
								UserStatisticsCollector.Instance.SendTargetSystemProfileEvent(
									TDatabaseType.Oracle,
									dbVersion);
							}
							foreach (ConnectionProfile aProfileItem in aProfile)
							{
								OnConnected(aProfileItem);
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Sends ExitApplication, drops the reference and forces a collection, so the dropped
		/// object can be reclaimed at once. Any later command creates a new pool object through
		/// InitializeCOMReference.
		/// </summary>
		public static void FreeConnectionPool()
		{
			FreeConnectionForApplicationExit();
			FConnectionPool = null;
			GC.Collect();
		}

		public static DateTime ConnProfileChgDateTime
		{
			get { return FConnProfileChgDateTime; }
			set { FConnProfileChgDateTime = value; }
		}

		/// <summary>
		/// The only instance method in the class. It passes raw command XML to the pool and returns
		/// the raw reply, or an empty string when there is no pool.
		/// </summary>
		public string ExecuteQueryCommand(string aCommand)
		{
			string result = "";
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				result = FConnectionPool.Execute(aCommand);
			}
			return result;
		}

		/// <summary>
		/// Returns DONE only when the reply's first node says Connected TRUE. For FALSE it also
		/// returns that the status form should be shown, the server name, and whether several
		/// connections are involved. Any other reply keeps the defaults and returns FAILED.
		/// </summary>
		private static int IsConnected(ConnectionProfile[] aProfile, out string Host, out bool ShowStatus, out bool SingleConnect)
		{
			Host = "";
			ShowStatus = false;
			SingleConnect = true;
			
			string xmlCommand;
			xmlCommand = CommandXMLWithProfiles("IsConnected", aProfile);
			InitializeCOMReference();

			if (FConnectionPool != null)
			{
				SecurityXmlDocument doc = new SecurityXmlDocument();
				doc.LoadXml(FConnectionPool.Execute(xmlCommand));

				if (GetXmlCommand(doc) == "ReturnIsConnected")
				{
					string aConnected = GetXmlAttribute(doc, 0, "Connected").ToUpper();
					if (aConnected == "FALSE")
					{
						ShowStatus = true;
						if (GetXmlAttribute(doc, 0, "SingleConnection").ToUpper() == "FALSE")
						{
							SingleConnect = false;
						}
						Host = GetConnectionNodeValue(doc, 0, "Server");
					}
					else if (aConnected == "TRUE") // Connection profile valid
					{
						return TConnectionManager.DONE;
					}
				}
			}
			return TConnectionManager.FAILED;
		}

		/// <summary>
		/// While DictRedirectedParams is set, the value is written into it and the pool is not
		/// contacted.
		/// </summary>
		public static void SetParameterValue(TParaBase.ParameterKey aKeyName, string aValue)
		{
		    if (DictRedirectedParams == null)
		    {
                string xmlCommand = CommandXMLWithParam("SetParamValue", aKeyName, aValue);
                InitializeCOMReference();
                if (FConnectionPool != null)
                {
                    FConnectionPool.Execute(xmlCommand);
                }
            }
            else
                DictRedirectedParams[aKeyName] = aValue;
        }
        /// <summary>
        /// Optional in-memory parameter store. While it is non-null, sets go only here, and gets
        /// prefer a key found here over the pool.
        /// </summary>
        public static Dictionary<TParaBase.ParameterKey, string> DictRedirectedParams { get; set; }

		/// <summary>
		/// Reads from the redirect dictionary when it holds the key, and otherwise asks the pool.
		/// Returns an empty string when the pool is absent or the reply is not ReturnGetParamValue.
		/// </summary>
		public static string GetStrParameterValue(TParaBase.ParameterKey aKeyName)
		{
		    if (DictRedirectedParams == null || !DictRedirectedParams.ContainsKey(aKeyName))
		    {
                string result = "";
                string xmlCommand;
                xmlCommand = CommandXMLWithParam("GetParamValue", aKeyName, "");
                InitializeCOMReference();
                if (FConnectionPool != null)
                {
                    string strResult;
                    strResult = FConnectionPool.Execute(xmlCommand);
                    SecurityXmlDocument doc = new SecurityXmlDocument();

                    doc.LoadXml(strResult);
                    if (GetXmlCommand(doc) == "ReturnGetParamValue")
                    {
                        result = GetConnectionNodeValue(doc, 0, "Value");
                    }
                }
                return result;
            }
            else
                return DictRedirectedParams[aKeyName];
		}

		/// <summary>
		/// int.Parse throws on an empty or non-numeric value, from the pool and from the dictionary
		/// alike. -1 is returned only when the pool is absent or the reply command differs.
		/// </summary>
		public static int GetIntParameterValue(TParaBase.ParameterKey aKeyName)
		{
            if (DictRedirectedParams == null || !DictRedirectedParams.ContainsKey(aKeyName))
            {
				int result = -1;
				string xmlCommand;
				xmlCommand = CommandXMLWithParam("GetParamValue", aKeyName, "");
				InitializeCOMReference();
				if (FConnectionPool != null)
				{
					string strResult;
					strResult = FConnectionPool.Execute(xmlCommand);
					SecurityXmlDocument doc = new SecurityXmlDocument();

					doc.LoadXml(strResult);
					if (GetXmlCommand(doc) == "ReturnGetParamValue")
					{
						result = int.Parse(GetConnectionNodeValue(doc, 0, "Value"));
					}
				}
				return result;
			}
            else
                return int.Parse(DictRedirectedParams[aKeyName]);
        }

		/// <summary>
		/// "T" means true. The pool's value is upper-cased first, so "t" also counts, while a
		/// dictionary value is compared exactly as stored.
		/// </summary>
		public static bool GetBolParameterValue(TParaBase.ParameterKey aKeyName)
		{
            if (DictRedirectedParams == null || !DictRedirectedParams.ContainsKey(aKeyName))
            {
				bool result = false;
				string xmlCommand;
				xmlCommand = CommandXMLWithParam("GetParamValue", aKeyName, "");

				InitializeCOMReference();
				if (FConnectionPool != null)
				{
					string strResult = FConnectionPool.Execute(xmlCommand);

					SecurityXmlDocument doc = new SecurityXmlDocument();
					doc.LoadXml(strResult);
					if (GetXmlCommand(doc) == "ReturnGetParamValue")
					{
						result = GetConnectionNodeValue(doc, 0, "Value").ToUpper() == "T";
					}
				}
				return result;
			}
            else
                return DictRedirectedParams[aKeyName] == "T";
        }

		/// <summary>
		/// Reads from a dictionary that is already loaded, such as one from
		/// GetMultipleParameterValues, without contacting the pool. A missing key yields null,
		/// because TryGetValue assigns default to the out value.
		/// </summary>
		public static string GetLoadedStrParam(Dictionary<TParaBase.ParameterKey, string> dict, TParaBase.ParameterKey key)
		{
		    string parm = "";
            dict.TryGetValue(key, out parm);
            return parm;
        }

		public static int GetLoadedIntParam(Dictionary<TParaBase.ParameterKey, string> dict, TParaBase.ParameterKey key)
		{
		    int result = -1;
            string value;
            dict.TryGetValue(key, out value);
            int.TryParse(value, out result);
            return result;
        }

		/// <summary>
		/// Missing keys read as false, and only an exact "T" is true.
		/// </summary>
		public static bool GetLoadedBolParam(Dictionary<TParaBase.ParameterKey, string> dict, TParaBase.ParameterKey key)
		{
	        string parm;
            if (dict.TryGetValue(key, out parm))
                return string.Equals(parm, "T");
            return false;
        }

		/// <summary>
		/// Fetches several parameters with one command. Keys already in DictRedirectedParams are
		/// left out of the request. Without a valid reply the result is empty, even for redirected
		/// keys.
		/// </summary>
		public static Dictionary<TParaBase.ParameterKey, string> GetMultipleParameterValues(List<TParaBase.ParameterKey> aKeyName)
		{
            List<TParaBase.ParameterKey> parms = new List<TParaBase.ParameterKey>();
		    if (DictRedirectedParams == null)
		        parms.AddRange(aKeyName);
            else
            {
                foreach (var keyItem in aKeyName)
                {
                    if (!DictRedirectedParams.ContainsKey(keyItem))
                        parms.Add(keyItem);
                }
            }

            Dictionary<TParaBase.ParameterKey, string> values = new Dictionary<TParaBase.ParameterKey, string>();

			string xmlCommand = CommandXMLWithParam("GetParamValue", parms, "");
			InitializeCOMReference();
		    if (FConnectionPool != null)
		    {
		        string strResult = FConnectionPool.Execute(xmlCommand);

		        SecurityXmlDocument doc = new SecurityXmlDocument();
		        doc.LoadXml(strResult);
		        if (GetXmlCommand(doc) == "ReturnGetParamValue")
		        {
		            // nodeIndex advances only for keys that were sent, so reply nodes line up with
		            // request order. Example: keys A, B, C with B redirected send A and C. A reads
		            // node 0, C reads node 1, and B comes from the dictionary.
		            int nodeIndex = 0;
		            for (int i = 0; i < aKeyName.Count; i++)
		            {
		                if (DictRedirectedParams == null || !DictRedirectedParams.ContainsKey(aKeyName[i]))
		                    values[aKeyName[i]] = GetConnectionNodeValue(doc, nodeIndex++, "Value");
		                else
            		        values[aKeyName[i]] = DictRedirectedParams[aKeyName[i]];
		            }
		        }
		    }
            return values;
        }

		/// <summary>
		/// The default-value getters ignore DictRedirectedParams and always ask the pool. The int
		/// version throws on a non-numeric reply.
		/// </summary>
		public static string GetStrParameterDefaultValue(TParaBase.ParameterKey aKeyName)
		{
			string result = "";
			string xmlCommand;
			xmlCommand = CommandXMLWithParam("GetParamDefaultValue", aKeyName, "");

			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				string strResult;
				strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnGetParamDefaultValue")
				{
					result = GetConnectionNodeValue(doc, 0, "Value");
				}
			}
			return result;
		}

		public static int GetIntParameterDefaultValue(TParaBase.ParameterKey aKeyName)
		{
			int result = -1;
			string xmlCommand;
			xmlCommand = CommandXMLWithParam("GetParamDefaultValue", aKeyName, "");

			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				string strResult;
				strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnGetParamDefaultValue")
				{
					result = int.Parse(GetConnectionNodeValue(doc, 0, "Value"));
				}
			}
			return result;
		}

		public static void ReinitParam()
		{
			string xmlCommand;
			xmlCommand = CommandXML("InitParam");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				FConnectionPool.Execute(xmlCommand);
			}
		}

		public static void ReloadConnectionProfile()
		{
			string xmlCommand;
			xmlCommand = CommandXML("ReloadConnectionProfile");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				FConnectionPool.Execute(xmlCommand);
			}
		}

		/// <summary>
		/// Returns true unless some Connection reports Success FALSE. Each failure adds a profile
		/// holding only its ProfileString and Message. A missing pool or an unexpected reply also
		/// returns true, with an empty list.
		/// </summary>
		public static bool TestReconnections(out List<ConnectionProfile> aProfile)
		{
			bool result = true;
			aProfile = new List<ConnectionProfile>();
			int i;
			XmlNodeList aNodeList;
			string xmlCommand;
			xmlCommand = CommandXML("TestReconnections");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				string strResult;
				strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnTestReconnections")
				{
					aNodeList = doc.DocumentElement.GetElementsByTagName("Connection");
					if (aNodeList.Count > 0)
					{
						for (i = 0; i < aNodeList.Count; i++)
						{
							if (GetXmlAttribute(doc, i, "Success").ToUpper() == "FALSE")
							{
								ConnectionProfile aFailProfile = new ConnectionProfile();
								aFailProfile.ProfileString = GetConnectionNodeValue(doc, i, "Profile");
								aFailProfile.ErrorMessage = GetConnectionNodeValue(doc, i, "Message");
								aProfile.Add(aFailProfile);
								result = false;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each builder writes into a fresh StringBuilder. XmlWriter.Close ends any open element,
		/// including the root from CreateRootNode, and flushes the writer, so the string is
		/// complete only after Close.
		/// </summary>
		private static string CommandXML(string aCommand)
		{
		    StringBuilder output = new StringBuilder();
			XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

			CreateRootNode(aCommand, ref Writer);
			Writer.Close();

			return output.ToString();
		}
		/// <summary>
		/// An empty home sends the command with no OracleHome element at all.
		/// </summary>
		private static string CommandXMLWithOracleHome(string aCommand, string aOracleHome)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

            CreateRootNode(aCommand, ref Writer);

			if (aOracleHome != "")
			{
				Writer.WriteStartElement("OracleHome");
				Writer.WriteAttributeString("Home", aOracleHome);
				Writer.WriteEndElement();
			}
			Writer.Close();

			return output.ToString();
		}
		/// <summary>
		/// Always writes the OracleHome element, together with the SaveHome flag.
		/// </summary>
		private static string CommandXMLWithOracleHome(string aCommand, string aOracleHome, bool aSaveHome)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

            CreateRootNode(aCommand, ref Writer);

            Writer.WriteStartElement("OracleHome");
			Writer.WriteAttributeString("Home", aOracleHome);
			Writer.WriteAttributeString("SaveHome", aSaveHome.ToString());
			Writer.WriteEndElement();

			Writer.Close();

			return output.ToString();
		}
		private static string CommandXMLWithLicense(string aCommand, string aKey, string aSiteMsg, string aKeyType)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);
            
            CreateRootNode(aCommand, ref Writer);

			if (aKey != "")
			{
				Writer.WriteStartElement("License");
				Writer.WriteAttributeString("LicenseKey", aKey);
				Writer.WriteAttributeString("SiteMessage", aSiteMsg);
				Writer.WriteAttributeString("KeyType", aKeyType);
				Writer.WriteEndElement();
			}
			Writer.Close();

			return output.ToString();
		}
		private static string CommandXMLWithParam(string aCommand, TParaBase.ParameterKey aKeyName, string aValue)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);
            
            CreateRootNode(aCommand, ref Writer);
			CreateParameterNode(aKeyName, aValue, ref Writer);
			Writer.Close();

			return output.ToString();
		}

		/// <summary>
		/// Writes one Parameter element per key in enumeration order. GetMultipleParameterValues
		/// relies on that order when it maps reply nodes back to keys.
		/// </summary>
		private static string CommandXMLWithParam(string aCommand, IEnumerable<TParaBase.ParameterKey> aKeyNames, string aValue)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

            CreateRootNode(aCommand, ref Writer);
			foreach (var aKeyName in aKeyNames)
			{
				CreateParameterNode(aKeyName, aValue, ref Writer);
			}
			Writer.Close();

			return output.ToString();
		}

		private static string CommandXMLWithPrivilege(string aCommand, ConnectionProfile aProfile)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);
			
            CreateRootNode(aCommand, ref Writer);
            CreateConnectionPrivilegeNode(aProfile, ref Writer);
			Writer.Close();

			return output.ToString();
		}

		private static string CommandXMLWithPlanTable(string aCommand, ConnectionProfile aProfile)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

            CreateRootNode(aCommand, ref Writer);
            CreateConnectionPlanTableNode(aProfile, ref Writer);
			Writer.Close();

			return output.ToString();
		}

		private static string CommandXMLWithProfile(string aCommand, ConnectionProfile aProfile)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);
            
            CreateRootNode(aCommand, ref Writer);
            CreateConnectionProfileNode(aProfile, ref Writer);
			Writer.Close();

			return output.ToString();
		}

		/// <summary>
		/// Writes one Connection element per profile in array order. IsErrorFound and GetDBVersion
		/// rely on that order when they map reply nodes back by index.
		/// </summary>
		private static string CommandXMLWithProfiles(string aCommand, ConnectionProfile[] aProfile)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

            CreateRootNode(aCommand, ref Writer);
			foreach (ConnectionProfile item in aProfile)
			{
				CreateConnectionProfileNode(item, ref Writer);
			}

			Writer.Close();

			return output.ToString();
		}

		private static string CommandXMLWithApplyLicense(string aCommand, InfoForApplyLicense aInfo)
		{
		    StringBuilder output = new StringBuilder();
		    XmlWriter Writer = XmlWriter.Create(output, TXMLOperator.InterWriteSettings);

            CreateRootNode(aCommand, ref Writer);

			Writer.WriteStartElement("License");
			Writer.WriteAttributeString("UserInputKey", aInfo.UserInput.ToString());
			Writer.WriteAttributeString("LicenseKey", aInfo.Key);
			Writer.WriteAttributeString("SiteMessage", aInfo.SiteMessage);
			Writer.WriteEndElement();
			Writer.Close();

			return output.ToString();
		}

		/// <summary>
		/// Returns an empty string when RequestLoginInfo fails.
		/// </summary>
		public static string GetCurrentSchema(string aProfileString)
		{
			string strTmp = "";
			ConnectionProfile aProfile = new ConnectionProfile();
			aProfile.ProfileString = aProfileString;
			aProfile.CurrentSchema = "";
			if (RequestLoginInfo(ref aProfile) == TConnectionManager.DONE)
			{
				strTmp = aProfile.CurrentSchema;
			}

			return strTmp;
		}

		/// <summary>
		/// Returns the decrypted pin, or an empty string when the lookup fails.
		/// </summary>
		public static string GetPassword(string aProfileString)
		{
			string strTmp = "";
			ConnectionProfile aProfile = new ConnectionProfile();
			aProfile.ProfileString = aProfileString;
			if (RequestLoginInfo(ref aProfile) == TConnectionManager.DONE)
			{
				strTmp = aProfile.Pin;
			}
			return strTmp;
		}

		/// <summary>
		/// The profile counts as valid when its login info can be read and the user is EXTERNAL
		/// (any case) or has a non-empty pin; no connection is opened. A valid result from a real
		/// module also records that module with the server's major version.
		/// </summary>
		public static bool IsValidConnectionUserNameAndPassword(string aProfileString, TBaseCommon.ProductModule aCaller)
		{
			ConnectionProfile aProfile = new ConnectionProfile();
			string strUser, strPassword;
			bool bConnected = false;

			aProfile.ProfileString = aProfileString;
			if (TConnectionManager.RequestLoginInfo(ref aProfile) == TConnectionManager.DONE)
			{
				strUser = aProfile.LoginName;
				strPassword = aProfile.Pin;
				if (strUser.ToUpper() == "EXTERNAL" || !string.IsNullOrEmpty(strPassword))
				{
					bConnected = true;
				}
			}

			if (bConnected && aCaller != TBaseCommon.ProductModule.ProductModule_None)
			{
				AddModuleVersionPairToList(aCaller.ToString(), aProfile.OracleVersion.ToString());
			}

			return bConnected;
		}

		/// <summary>
		/// Asks the pool for the privilege flags of a profile and maps the reply's root children by
		/// position: 1 inspector, 2 execution, 3 runtime, 4 index, 5 all modules with Version and
		/// SubVersion, 6 outline, 7 baseline, 8 view and repository checks, 9 AIM, 10 trace setup,
		/// 11 SQL translation. Returns false, with the Message, when node 0 reports failure.
		/// </summary>
		public static bool GetPrivilege(string aProfileString, out string aErrorMessage, out ConnectionPrivilege aPrivilege)
		{
			ConnectionProfile aProfile = new ConnectionProfile();
			string aErrorMsg;
			bool bConnected = false;
			aErrorMessage = "";
			aPrivilege = new ConnectionPrivilege();
			aPrivilege.PrivInsp = new InspectorPriv();
			aPrivilege.PrivExec = new ExecutionPriv();
			aPrivilege.PrivRunTime = new RunTimePriv();
			aPrivilege.PrivTraceSetup = new TraceSetupPriv();
			aPrivilege.PrivIndex = new IndexPriv();
			aPrivilege.PrivAllModules = new AllModulesPriv();
			aPrivilege.PrivOutline = new OutlinePriv();
			aPrivilege.PrivUIA = new UIAPriv();
			aPrivilege.PrivAIM = new AIMPriv();
			aPrivilege.PrivSQLTranslation = new SQLTranslationPriv();

			aProfile.ProfileString = aProfileString;
			
			string xmlCommand;
			xmlCommand = CommandXMLWithPrivilege("GetPrivilege", aProfile);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				string strOut;

				strOut = FConnectionPool.Execute(xmlCommand);
				SecurityXmlDocument doc = new SecurityXmlDocument();
				doc.LoadXml(strOut);
				if (GetXmlCommand(doc) == "ReturnGetPrivilege")
				{
					if (GetXmlAttribute(doc, 0, "Success").ToUpper() == "FALSE")
					{
						aErrorMsg = GetConnectionNodeValue(doc, 0, "Message");
						aErrorMessage = aErrorMsg;
					}
					else
					{
						// Initialize privileges
						aPrivilege.PrivInsp.SqlArea = false;
						aPrivilege.PrivInsp.SqlText = false;
						aPrivilege.PrivInsp.SqlTextWithNewLines = false;
						aPrivilege.PrivInsp.OpenCursor = false;
						aPrivilege.PrivInsp.AlterSystem = false;
						aPrivilege.PrivInsp.SqlPlan = false;
						aPrivilege.PrivInsp.ViewSession = false;
						aPrivilege.PrivExec.DBMSSql = false;
						aPrivilege.PrivExec.SqlArea = false;
						aPrivilege.PrivExec.SqlPlanStatisticsAll = false;
						aPrivilege.PrivExec.ViewSession = false;
						aPrivilege.PrivExec.AlterSession = false;
						aPrivilege.PrivExec.ViewBindCapture = false;
						aPrivilege.PrivRunTime.Parameter = false;
						aPrivilege.PrivRunTime.MyStat = false;
						aPrivilege.PrivRunTime.StatName = false;
						aPrivilege.PrivTraceSetup.AlterSession = false;
						aPrivilege.PrivTraceSetup.ViewSession = false;
						aPrivilege.PrivTraceSetup.ViewProcess = false;
						aPrivilege.PrivIndex.AlterSession = false;
						aPrivilege.PrivAllModules.O7DictionaryAccessibility = false;
						aPrivilege.PrivAllModules.SelectAnyTable = false;
						aPrivilege.PrivAllModules.SelectAnyDictionary = false;
						aPrivilege.PrivAllModules.SelectAnyCatalogRole = false;
						aPrivilege.PrivAllModules.DbaUsers = false;
						aPrivilege.PrivAllModules.Version = -1;
						aPrivilege.PrivAllModules.SubVersion = -1;
						aPrivilege.PrivOutline.CreateAnyOutline = false;
						aPrivilege.PrivOutline.DropAnyOutline = false;
						aPrivilege.PrivOutline.AlterAnyOutline = false;
						aPrivilege.PrivOutline.AlterSystem = false;
						aPrivilege.PrivOutline.UpdateOlHints = false;
						aPrivilege.PrivOutline.UpdateOlNodes = false;
						aPrivilege.PrivOutline.UpdateOl = false;
						aPrivilege.PrivOutline.SelectOl = false;
						aPrivilege.PrivBaseline.VSQL = false;
						aPrivilege.PrivBaseline.VSQLArea = false;
						aPrivilege.PrivBaseline.AdminSQLManObj = false;
						aPrivilege.PrivBaseline.AlterSystem = false;
						aPrivilege.PrivBaseline.DBAPlanBaseline = false;
						aPrivilege.PrivBaseline.ManagementConfig = false;
						aPrivilege.PrivBaseline.DBADataFiles = false;
						aPrivilege.PrivBaseline.DBMSXPLAN = false;
						aPrivilege.PrivBaseline.DBMSSPM = false;
						aPrivilege.PrivBaseline.CreateTable = false;
						aPrivilege.PrivBaseline.OptUseSQLPlanBLs = false;
						aPrivilege.PrivBaseline.VSysParam = false;
						aPrivilege.PrivBaseline.VSysSqlTextWithNewLines = false;
						aPrivilege.PrivBaseline.DBMSSql = false;

						aPrivilege.PrivUIA.RecommendIndex.bHaveAccess = false;
						aPrivilege.PrivUIA.RecommendIndex.ErrorReason = string.Empty;
						aPrivilege.PrivUIA.RecommendIndex.ErrorReasonShort = string.Empty;
						aPrivilege.PrivUIA.AWR.bHaveAccess = false;
						aPrivilege.PrivUIA.AWRDBAHistWRControl = false;
						aPrivilege.PrivUIA.AWRDBAHistSQLSummary = false;
						aPrivilege.PrivUIA.AWR.ErrorReason = string.Empty;
						aPrivilege.PrivUIA.AWR.ErrorReasonShort = string.Empty;
						aPrivilege.PrivUIA.FoglightPA.bHaveAccess = false;
						aPrivilege.PrivUIA.FoglightPA.ErrorReason = string.Empty;
						aPrivilege.PrivUIA.FoglightPA.ErrorReasonShort = string.Empty;
						aPrivilege.PrivUIA.SGA.bHaveAccess = false;
						aPrivilege.PrivUIA.SGA.ErrorReason = string.Empty;
						aPrivilege.PrivUIA.SGA.ErrorReasonShort = string.Empty;

						aPrivilege.PrivAIM.Database = false;
						aPrivilege.PrivAIM.Instance = false;
						aPrivilege.PrivAIM.NLSDatabase = false;
						aPrivilege.PrivAIM.NLSInstance = false;
						aPrivilege.PrivAIM.NLSSession = false;
						aPrivilege.PrivAIM.Option = false;
						aPrivilege.PrivAIM.Parameter = false;
						aPrivilege.PrivAIM.ProductComponentVersion = false;
						aPrivilege.PrivAIM.SGAInfo = false;
						aPrivilege.PrivAIM.StatLevel = false;

						aPrivilege.PrivSQLTranslation.CreateSQLTranslationProfile = false;
						aPrivilege.PrivSQLTranslation.AllSQLTranslationProfiles = false;
						aPrivilege.PrivSQLTranslation.AllSQLTranslations = false;
						aPrivilege.PrivSQLTranslation.DBMSSQLTranslator = false;
						// Inspector privileges
						if (GetXmlAttribute(doc, 1, "SqlArea").ToUpper() == "TRUE")
						{
							aPrivilege.PrivInsp.SqlArea = true;
						}
						if (GetXmlAttribute(doc, 1, "SqlText").ToUpper() == "TRUE")
						{
							aPrivilege.PrivInsp.SqlText = true;
						}
						if (GetXmlAttribute(doc, 1, "SqlTextWithNewLines").ToUpper() == "TRUE")
						{
							// This one reply flag sets both the inspector privilege and the
							// baseline privilege, as do AlterSystem and DBMSSql below.
							aPrivilege.PrivBaseline.VSysSqlTextWithNewLines = true;
							aPrivilege.PrivInsp.SqlTextWithNewLines = true;
						}
						if (GetXmlAttribute(doc, 1, "OpenCursor").ToUpper() == "TRUE")
						{
							aPrivilege.PrivInsp.OpenCursor = true;
						}
						if (GetXmlAttribute(doc, 1, "AlterSystem").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.AlterSystem = true;
							aPrivilege.PrivInsp.AlterSystem = true;
						}
						if (GetXmlAttribute(doc, 1, "SqlPlan").ToUpper() == "TRUE")
						{
							aPrivilege.PrivInsp.SqlPlan = true;
						}
						if (GetXmlAttribute(doc, 1, "ViewSession").ToUpper() == "TRUE")
						{
							aPrivilege.PrivInsp.ViewSession = true;
						}
						// Execution privileges
						if (GetXmlAttribute(doc, 2, "DBMSSql").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.DBMSSql = true;
							aPrivilege.PrivExec.DBMSSql = true;
						}
						if (GetXmlAttribute(doc, 2, "SqlArea").ToUpper() == "TRUE")
						{
							aPrivilege.PrivExec.SqlArea = true;
						}
						if (GetXmlAttribute(doc, 2, "SqlPlanStatisticsAll").ToUpper() == "TRUE")
						{
							aPrivilege.PrivExec.SqlPlanStatisticsAll = true;
						}
						if (GetXmlAttribute(doc, 2, "ViewSession").ToUpper() == "TRUE")
						{
							aPrivilege.PrivExec.ViewSession = true;
						}
						if (GetXmlAttribute(doc, 2, "AlterSession").ToUpper() == "TRUE")
						{
							aPrivilege.PrivExec.AlterSession = true;
						}
						if (GetXmlAttribute(doc, 2, "VBindCapture").ToUpper() == "TRUE")
						{
							aPrivilege.PrivExec.ViewBindCapture = true;
						}
						// Runtime parameter privileges
						if (GetXmlAttribute(doc, 3, "Parameter").ToUpper() == "TRUE")
						{
							aPrivilege.PrivRunTime.Parameter = true;
						}
						if (GetXmlAttribute(doc, 3, "MyStat").ToUpper() == "TRUE")
						{
							aPrivilege.PrivRunTime.MyStat = true;
						}
						if (GetXmlAttribute(doc, 3, "StatName").ToUpper() == "TRUE")
						{
							aPrivilege.PrivRunTime.StatName = true;
						}
						// Index privileges
						if (GetXmlAttribute(doc, 4, "AlterSession").ToUpper() == "TRUE")
						{
							aPrivilege.PrivIndex.AlterSession = true;
						}
						// All modules
						if (GetXmlAttribute(doc, 5, "DictionaryAccessibility").ToUpper() == "TRUE")
						{
							aPrivilege.PrivAllModules.O7DictionaryAccessibility = true;
						}
						if (GetXmlAttribute(doc, 5, "SelectAnyTable").ToUpper() == "TRUE")
						{
							aPrivilege.PrivAllModules.SelectAnyTable = true;
						}
						if (GetXmlAttribute(doc, 5, "SelectAnyDictionary").ToUpper() == "TRUE")
						{
							aPrivilege.PrivAllModules.SelectAnyDictionary = true;
						}
						if (GetXmlAttribute(doc, 5, "SelectAnyCatalogRole").ToUpper() == "TRUE")
						{
							aPrivilege.PrivAllModules.SelectAnyCatalogRole = true;
						}
						if (GetXmlAttribute(doc, 5, "DbaUsers").ToUpper() == "TRUE")
						{
							aPrivilege.PrivAllModules.DbaUsers = true;
						}

						// int.Parse throws when Version or SubVersion is missing, so a reply
						// without them aborts the method.
						aPrivilege.PrivAllModules.Version = int.Parse(GetXmlAttribute(doc, 5, "Version"));
						aPrivilege.PrivAllModules.SubVersion = int.Parse(GetXmlAttribute(doc, 5, "SubVersion"));

						// Outline Editor privileges
						if (GetXmlAttribute(doc, 6, "CreateAnyOutline").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.CreateAnyOutline = true;
						}
						if (GetXmlAttribute(doc, 6, "DropAnyOutline").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.DropAnyOutline = true;
						}
						if (GetXmlAttribute(doc, 6, "AlterAnyOutline").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.AlterAnyOutline = true;
						}
						if (GetXmlAttribute(doc, 6, "AlterSystem").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.AlterSystem = true;
						}
						if (GetXmlAttribute(doc, 6, "OutlnPkg").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.OutlnPkg = true;
						}
						if (GetXmlAttribute(doc, 6, "SelectOlHints").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.SelectOlHints = true;
						}
						if (GetXmlAttribute(doc, 6, "UpdateOlHints").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.UpdateOlHints = true;
						}
						if (GetXmlAttribute(doc, 6, "DeleteOlHints").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.DeleteOlHints = true;
						}
						if (GetXmlAttribute(doc, 6, "SelectOlNodes").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.SelectOlNodes = true;
						}
						if (GetXmlAttribute(doc, 6, "UpdateOlNodes").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.UpdateOlNodes = true;
						}
						if (GetXmlAttribute(doc, 6, "DeleteOlNodes").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.DeleteOlNodes = true;
						}
						if (GetXmlAttribute(doc, 6, "UpdateOl").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.UpdateOl = true;
						}
						if (GetXmlAttribute(doc, 6, "SelectOl").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.SelectOl = true;
						}
						if (GetXmlAttribute(doc, 6, "DeleteOl").ToUpper() == "TRUE")
						{
							aPrivilege.PrivOutline.DeleteOl = true;
						}

						// SQL Baseline privileges
						if (GetXmlAttribute(doc, 7, "VSQL").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.VSQL = true;
						}
						if (GetXmlAttribute(doc, 7, "SqlArea").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.VSQLArea = true;
						}
						if (GetXmlAttribute(doc, 7, "AdminSQLManObj").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.AdminSQLManObj = true;
						}
						if (GetXmlAttribute(doc, 7, "DBAPlanBaseline").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.DBAPlanBaseline = true;
						}
						if (GetXmlAttribute(doc, 7, "ManagementConfig").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.ManagementConfig = true;
						}
						if (GetXmlAttribute(doc, 7, "DBADataFiles").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.DBADataFiles = true;
						}
						if (GetXmlAttribute(doc, 7, "DBMSXPLAN").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.DBMSXPLAN = true;
						}
						if (GetXmlAttribute(doc, 7, "DBMSSPM").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.DBMSSPM = true;
						}
						if (GetXmlAttribute(doc, 7, "CreateTable").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.CreateTable = true;
						}
						if (GetXmlAttribute(doc, 7, "OptUseSQLPlanBLs").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.OptUseSQLPlanBLs = true;
						}
						if (GetXmlAttribute(doc, 7, "SysParam").ToUpper() == "TRUE")
						{
							aPrivilege.PrivBaseline.VSysParam = true;
						}

						// UIA privileges
						if (aPrivilege.PrivAllModules.Version > 8 || (aPrivilege.PrivAllModules.Version == 8 && aPrivilege.PrivAllModules.SubVersion >= 1))
						{
							// RecommendIndex.
							if (GetXmlAttribute(doc, 8, "ViewSession").ToUpper() == "TRUE")
							{
								// Index recommendation requires version 8.1 or later. Example:
								// Version 8 with SubVersion 1 reaches this check, while 8.0 gets
								// the not-supported reasons.
								aPrivilege.PrivUIA.RecommendIndex.bHaveAccess = true;
							}
							else
							{
								aPrivilege.PrivUIA.RecommendIndex.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ViewDoesNotExist;
								aPrivilege.PrivUIA.RecommendIndex.ErrorReason = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.SystemViewSYSVSESSIONDoesNotExist;
							}
						}
						else
						{
							aPrivilege.PrivUIA.RecommendIndex.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.VersionNotSupported;
							aPrivilege.PrivUIA.RecommendIndex.ErrorReason = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.CurrentDatabaseVersionDoesNotSupportIndexRecommendation;
						}

						// AWR checks require version 10 or later. The error text starts as a
						// header, and each missing view's name is appended to it, so equality with
						// the header afterwards means nothing was missing. Example: only
						// DBAHistSqlText FALSE gives the header plus that one name, and no AWR
						// access.
						if (aPrivilege.PrivAllModules.Version >= 10)
						{
							// AWR
							aErrorMsg = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.TheBelowAWRSystemViewSDoesNotExist;
							// AWR Table : DBA_HIST_SNAPSHOT
							if (GetXmlAttribute(doc, 8, "DBAHistSnapshot").ToUpper() == "FALSE")
							{
								aErrorMsg += ConnConstants.SYSDBA_HIST_SNAPSHOT;
							}
							else { aPrivilege.PrivUIA.AWRDBAHistSnapshot = true; }
							// AWR Table : DBA_HIST_SQLTEXT
							if (GetXmlAttribute(doc, 8, "DBAHistSqlText").ToUpper() == "FALSE")
							{
								aErrorMsg += ConnConstants.SYSDBA_HIST_SQLTEXT;
							}
							else { aPrivilege.PrivUIA.AWRDBAHistSQLText = true; }
							// AWR Table : DBA_HIST_SQLSTAT
							if (GetXmlAttribute(doc, 8, "DBAHistSqlStat").ToUpper() == "FALSE")
							{
								aErrorMsg += ConnConstants.SYSDBA_HIST_SQLSTAT;
							}
							else { aPrivilege.PrivUIA.AWRDBAHistSQLStat = true; }
							// AWR Table : DBA_HIST_WR_CONTROL
							if (GetXmlAttribute(doc, 8, "DBAHistWRControl").ToUpper() == "FALSE")
							{
								// These two flags are only recorded; they do not affect AWR
								// access.
								aPrivilege.PrivUIA.AWRDBAHistWRControl = false;
							}
							else { aPrivilege.PrivUIA.AWRDBAHistWRControl = true; }
							if (GetXmlAttribute(doc, 8, "DBAHistSQLSummary").ToUpper() == "FALSE")
							{
								aPrivilege.PrivUIA.AWRDBAHistSQLSummary = false;
							}
							else { aPrivilege.PrivUIA.AWRDBAHistSQLSummary = true; }

							if (aErrorMsg == ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.TheBelowAWRSystemViewSDoesNotExist) //No table missing
							{
								aPrivilege.PrivUIA.AWR.bHaveAccess = true;
							}
							else //some table is missing
							{
								aPrivilege.PrivUIA.AWR.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ViewDoesNotExist;
								aPrivilege.PrivUIA.AWR.ErrorReason = aErrorMsg;
							}
						}
						else
						{
							aPrivilege.PrivUIA.AWR.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.VersionNotSupported;
							aPrivilege.PrivUIA.AWR.ErrorReason = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.CurrentDatabaseVersionDoesNotSupportAWR;
						}

						// Program Analysis
						aErrorMsg = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.TheBelowFoglightPARepositoryTableSDoesNotExist;
						// Uses the same header-and-append scheme for the program-analysis
						// repository tables, with no version condition.
						if (GetXmlAttribute(doc, 8, "QuestSCActionDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_SC_ACTION_DIM;
						}
						else { aPrivilege.PrivUIA.PASCAction = true; }
						if (GetXmlAttribute(doc, 8, "QuestSCClientInfoDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_SC_CLIENT_INFO_DIM;
						}
						else { aPrivilege.PrivUIA.PASCClientInfo = true; }
						if (GetXmlAttribute(doc, 8, "QuestSCModuleDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_SC_MODULE_DIM;
						}
						else { aPrivilege.PrivUIA.PASCModule = true; }
						if (GetXmlAttribute(doc, 8, "QuestSCSqlStatFact").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_SC_SQL_STAT_FACT;
						}
						else { aPrivilege.PrivUIA.PASCSQLStatFact = true; }
						if (GetXmlAttribute(doc, 8, "QuestSCSqlSyntaxDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_SC_SQL_SYNTAX_DIM;
						}
						else { aPrivilege.PrivUIA.PASCSQLSyntax = true; }
						if (GetXmlAttribute(doc, 8, "QuestCtrlPyramidLevels").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_CTRL_PYRAMID_LEVELS;
						}
						else { aPrivilege.PrivUIA.PACtrlPyramidLevels = true; }
						if (GetXmlAttribute(doc, 8, "QuestDbUserDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_DB_USER_DIM;
						}
						else { aPrivilege.PrivUIA.PADBUser = true; }
						if (GetXmlAttribute(doc, 8, "QuestInstanceDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_INSTANCE_DIM;
						}
						else { aPrivilege.PrivUIA.PAInstance = true; }
						if (GetXmlAttribute(doc, 8, "QuestProgramDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_PROGRAM_DIM;
						}
						else { aPrivilege.PrivUIA.PAProgram = true; }
						if (GetXmlAttribute(doc, 8, "QuestTimeDim").ToUpper() == "FALSE")
						{
							aErrorMsg += ConnConstants.QUEST_TIME_DIM;
						}
						else { aPrivilege.PrivUIA.PATime = true; }

						if (aErrorMsg == ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.TheBelowFoglightPARepositoryTableSDoesNotExist)
						{
							aPrivilege.PrivUIA.FoglightPA.bHaveAccess = true;
						}
						else
						{
							aPrivilege.PrivUIA.FoglightPA.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ViewDoesNotExist;
							aPrivilege.PrivUIA.FoglightPA.ErrorReason = aErrorMsg;
						}

						// AIM Privileges
						aPrivilege.PrivAIM.Database = GetXmlAttribute(doc, 9, "DATABASE").ToUpper() != "FALSE";
						// Unlike the other groups, AIM flags are true unless the reply says FALSE,
						// so a missing attribute or a missing node grants them. AIM Parameter is
						// copied from the runtime group instead of being read.
						aPrivilege.PrivAIM.Instance = GetXmlAttribute(doc, 9, "INSTANCE").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.NLSDatabase = GetXmlAttribute(doc, 9, "NLSDATABASE").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.NLSInstance = GetXmlAttribute(doc, 9, "NLSINSTANCE").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.NLSSession = GetXmlAttribute(doc, 9, "NLSSESSION").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.Option = GetXmlAttribute(doc, 9, "OPTION").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.Parameter = aPrivilege.PrivRunTime.Parameter;
						aPrivilege.PrivAIM.ProductComponentVersion = GetXmlAttribute(doc, 9, "PRODUCTCOMPONENTVERSION").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.SGAInfo = GetXmlAttribute(doc, 9, "SGAINFO").ToUpper() != "FALSE";
						aPrivilege.PrivAIM.StatLevel = GetXmlAttribute(doc, 9, "STATLEVEL").ToUpper() != "FALSE";

						// QuestSGA
						if (aPrivilege.PrivAllModules.Version >= 9)
						{
							// SGA access requires version 9 or later. On version 9 it also needs
							// SqlTextWithNewLines, and that check overrides access already granted
							// through SQLAREA.
							if (GetXmlAttribute(doc, 8, "SqlArea").ToUpper() == "TRUE")
							// Have SQLAREA privilege
							{
								aPrivilege.PrivUIA.SGA.bHaveAccess = true;
							}
							else
							// No SQLAREA privilege
							{
								aPrivilege.PrivUIA.SGA.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ViewDoesNotExist;
								aPrivilege.PrivUIA.SGA.ErrorReason = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.SystemViewSYSVSQLAREADoesNotExist;
							}
							if ((aPrivilege.PrivAllModules.Version == 9) && !aPrivilege.PrivInsp.SqlTextWithNewLines)
							// Oracle version = 9i
							{
								aPrivilege.PrivUIA.SGA.bHaveAccess = false;
								aPrivilege.PrivUIA.SGA.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ViewDoesNotExist;
								aPrivilege.PrivUIA.SGA.ErrorReason = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.SystemViewSYSVSQLTEXT_WITH_NEWLINESDoesNotExist;
							}
						}
						else
						// Oracle version < 9i
						{
							aPrivilege.PrivUIA.SGA.ErrorReasonShort = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.VersionNotSupported;
							aPrivilege.PrivUIA.SGA.ErrorReason = ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.CurrentDatabaseVersionIsNotSupported;
						}

						// Trace/Setup privilege
						if (GetXmlAttribute(doc, 10, "AlterSession").ToUpper() == "TRUE")
						{
							aPrivilege.PrivTraceSetup.AlterSession = true;
						}
						if (GetXmlAttribute(doc, 10, "ViewSession").ToUpper() == "TRUE")
						{
							aPrivilege.PrivTraceSetup.ViewSession = true;
						}
						if (GetXmlAttribute(doc, 10, "ViewProcess").ToUpper() == "TRUE")
						{
							aPrivilege.PrivTraceSetup.ViewProcess = true;
						}

						// SQL Translation privileges
						if ((aPrivilege.PrivAllModules.Version > 12) || (aPrivilege.PrivAllModules.Version == 12 && aPrivilege.PrivAllModules.SubVersion >= 1))
						{
							// SQL translation flags are read only for version 12.1 or later;
							// otherwise they stay false.
							if (GetXmlAttribute(doc, 11, "CreateSQLTranslationProfile").ToUpper() == "TRUE")
							{
								aPrivilege.PrivSQLTranslation.CreateSQLTranslationProfile = true;
							}
							if (GetXmlAttribute(doc, 11, "AllSQLTranslationProfiles").ToUpper() == "TRUE")
							{
								aPrivilege.PrivSQLTranslation.AllSQLTranslationProfiles = true;
							}
							if (GetXmlAttribute(doc, 11, "AllSQLTranslations").ToUpper() == "TRUE")
							{
								aPrivilege.PrivSQLTranslation.AllSQLTranslations = true;
							}
							if (GetXmlAttribute(doc, 11, "DBMSSQLTranslator").ToUpper() == "TRUE")
							{
								aPrivilege.PrivSQLTranslation.DBMSSQLTranslator = true;
							}
						}
						// true means the privilege reply was read, not that any privilege was
						// granted.
						bConnected = true;
					}
				}
			}
			return bConnected;
		}

		/// <summary>
		/// Validates the profile, which may show the check-profile form, reads its login details
		/// and opens an OracleConnection with them. Returns DONE with the open connection and the
		/// current schema. Otherwise returns FAILED, and logs the error when Open fails.
		/// </summary>
		public static int RequestOracleSession(string aProfileString, out string aCurrentSchema, out OracleConnection aOraConnection)
		{
			int result = TConnectionManager.FAILED;
			ConnectionProfile[] aList = new ConnectionProfile[1];

			aCurrentSchema = "";
			aOraConnection = null;

			result = TConnectionManager.IsConnectionProfileValid(new string[] { aProfileString }, TBaseCommon.ProductModule.ProductModule_None);
			if (result == TConnectionManager.DONE)
			{
				string strPath;
				// The array element starts with default values. These fields are reset before
				// RequestLoginInfo fills them from the pool.
				aList[0].LoginName = "";
				aList[0].Pin = "";
				aList[0].Host = "";
				aList[0].ConnectAs = OraConnectMode.NORMAL;
				aList[0].SavePin = false;
				aList[0].ProfileString = aProfileString;

				if (ZenmeMex.Oracle.ConnectionPoolWrapper.TConnectionManager.RequestLoginInfo(ref aList[0]) == TConnectionManager.DONE)
				{
					// PATH gets the instant-client path while the connection opens and is restored
					// in finally. The variable is process-wide, so every thread sees the change
					// until then.
					strPath = TConnectionManager.SetEnvironment(aList[0].InstantClientPath);
					try
					{
						aOraConnection = new OracleConnection();
						aOraConnection.Unicode = true;
						if (aList[0].LoginName.ToUpper() == "EXTERNAL")
						{
							// EXTERNAL logins are sent with an empty user id.
							aOraConnection.UserId = "";
						}
						else
						{
							aOraConnection.UserId = aList[0].LoginName;
						}
						aOraConnection.Password = aList[0].Pin;
						aOraConnection.Server = aList[0].Host;
						if (aList[0].ConnectAs == OraConnectMode.NORMAL)
						{
							aOraConnection.ConnectMode = OracleConnectMode.Normal;
						}
						else if (aList[0].ConnectAs == OraConnectMode.SYSDBA)
						{
							aOraConnection.ConnectMode = OracleConnectMode.SysDba;
						}
						else if (aList[0].ConnectAs == OraConnectMode.SYSOPER)
						{
							aOraConnection.ConnectMode = OracleConnectMode.SysOper;
						}
						try
						{
							aOraConnection.Open();
							aCurrentSchema = aList[0].CurrentSchema;
							result = TConnectionManager.DONE;

							// For servers of major version 11 or later, the new session turns off
							// automatic SQL plan baseline capture right after opening.
							if (aList[0].OracleVersion >= 11)
							{
								using (OracleCommand cmd = new OracleCommand("Alter session set OPTIMIZER_CAPTURE_SQL_PLAN_BASELINES = FALSE", aOraConnection))
								{
									cmd.ExecuteNonQuery();
								}
							}
						}
						catch (Exception ex)
						{
							result = TConnectionManager.FAILED;
							TBaseLogMessage.SendException(LogCategory.ConnectionControl, ex);
						}
					}
					finally
					{
						TConnectionManager.ResetEnvironment(strPath);
					}
				}
				else
				{
					result = TConnectionManager.FAILED;
				}
			}
			return result;
		}


		/// <summary>
		/// Returns an empty string when the key or the value is absent.
		/// </summary>
		private static string ReadEntropy(string strKey, string strPath)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey))
			{
				if (key == null) { return ""; }
				if (key.GetValue(strPath) != null)
				{
					return (string)key.GetValue(strPath);
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Opens the key writable, creating it when it is missing, then stores the value. Nothing
		/// is written if neither call yields a key.
		/// </summary>
		private static void WriteEntropy(string strKey, string strPath, string strEntropy)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey, true);

			if (key == null)
			{
				key = Registry.CurrentUser.CreateSubKey(strKey);
			}

            if (key != null)
            {
                key.SetValue(strPath, strEntropy);
                key.Close();
            }
		}

		/// <summary>
		/// Encodes the text as UTF-16LE bytes in uppercase hex without separators. Example: "A"
		/// becomes "4100".
		/// </summary>
		private static string StringToHexString(string aInput)
		{
			return BitConverter.ToString(Encoding.Unicode.GetBytes(aInput)).Replace("-", "");
		}

		/// <summary>
		/// Reverses StringToHexString: each pair of hex digits becomes one byte, and the bytes are
		/// decoded as UTF-16LE. Example: "4100" gives "A". An odd final digit is dropped by the
		/// integer division.
		/// </summary>
		private static string HexStringToString(string hexString)
		{
			byte[] bytes = new byte[hexString.Length / 2];

			for (int i = 0; i < bytes.Length; i++)
			{
				//Convert.ToByte(string,16) --  输入的是2位的16进制字符串，如“AE”，返回的byte字节
				bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
			}
			return Encoding.Unicode.GetString(bytes);

		}

		/// <summary>
		/// Takes twelve bytes from the cryptographic random generator, reads them as UTF-16 text,
		/// then hex-encodes that text.
		/// </summary>
		static string GenRandomEntropy()
		{
			var bytes = new byte[12];
			var random = new System.Security.Cryptography.RNGCryptoServiceProvider();
			random.GetBytes(bytes);
			return StringToHexString(Encoding.Unicode.GetString(bytes));
		}

        #endregion

        /// <summary>
        /// Encrypts or decrypts a value using an entropy string created once per Windows user and
        /// stored under HKEY_CURRENT_USER, then salted with the user name. Example: for "AB" the
        /// hex is "41004200", so entropy E becomes "4" + E + "1". A name shorter than two
        /// characters leaves E unchanged. Encrypting and decrypting must use the same user name and
        /// the same stored entropy.
        /// </summary>
        public static string Encryption(string strUserName, string AsInput, bool aEncrypt)
		{
			string strEntropysubkey = @"Software\Quest Software\Quest SQL Optimizer for Oracle Shared";
			string strEntropyPath = "Entropy";
			string strEntropy = "";
		  
			strEntropy = ReadEntropy(strEntropysubkey, strEntropyPath);
			if (strEntropy == "")
			{
				strEntropy = GenRandomEntropy();
				WriteEntropy(strEntropysubkey, strEntropyPath, strEntropy);
				// Read back after writing, so the value actually stored is used. If the write did
				// not happen, the entropy stays empty.
				strEntropy = ReadEntropy(strEntropysubkey, strEntropyPath);
			}
			if (!string.IsNullOrEmpty(strUserName) && strUserName.Length > 1)
			{
				string hexUserName = StringToHexString(strUserName);

				// Any name of two or more characters gives at least eight hex digits, so this
				// first branch is the one taken.
				if (hexUserName.Length > 2)
				{
					strEntropy = hexUserName[0] + strEntropy + hexUserName[1];
				}
				else if (hexUserName.Length > 1)
				{
					strEntropy = hexUserName[0] + strEntropy;
				}
			}

			return ZenmeMex.Common.Encrypt.Encryption(AsInput, strEntropy, aEncrypt, System.Security.Cryptography.DataProtectionScope.CurrentUser);
		}

		/// <summary>
		/// Returns the alias names the pool reports for the home, one per non-empty line, plus the
		/// paths of the SQL*Net and tnsnames files. Returns null for the aliases when the command
		/// fails.
		/// </summary>
		public static string[] GetOracleAlias(string aOracleHome, out string strSQLNetFile, out string strTNSNamesFile)
		{
			string strOut;
			string[] resultValues = null;
			strSQLNetFile = "";
			strTNSNamesFile = "";
			string xmlCommand;
			xmlCommand = CommandXMLWithOracleHome("GetOracleAlias", aOracleHome);
			InitializeCOMReference();

			if (FConnectionPool != null)
			{
				strOut = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();
				doc.LoadXml(strOut);
				if (GetXmlCommand(doc) == "ReturnGetOracleAlias")
				{
					// Splitting on both CR and LF and dropping empty entries handles CRLF and LF
					// line ends alike. Example: "A\r\nB" gives A and B.
					resultValues = GetXmlNodeValue(doc, "OracleAlias").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					strSQLNetFile = GetXmlNodeValue(doc, "SQLNetFile");
					strTNSNamesFile = GetXmlNodeValue(doc, "TNSNamesFile");
				}
			}
			return resultValues;
		}

		public static string[] GetOracleLDAP(string aOracleHome)
		{
			string strOut;
			string[] resultValues = null;
			string xmlCommand;
			xmlCommand = CommandXMLWithOracleHome("GetOracleLDAP", aOracleHome);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				strOut = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();
				doc.LoadXml(strOut);
				if (GetXmlCommand(doc) == "ReturnGetOracleLDAP")
				{
					resultValues = GetXmlNodeValue(doc, "OracleLDAP").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				}
			}
			return resultValues;
		}

		/// <summary>
		/// Root child 0 carries Enabled, and OracleHome entries start at child 1, hence the i + 1
		/// index. Returns true for any ReturnGetOracleHome reply. A reply listing no homes still
		/// returns true, with aOracleHome left null.
		/// </summary>
		public static bool GetOracleHome(out bool Enabled, out OracleHome[] aOracleHome)
		{
			int i;
			string strOut, aErrorCode;
			XmlNodeList aNodeList;
			bool bolResult = false;
			Enabled = false;
			aOracleHome = null;

			string xmlCommand;
			xmlCommand = CommandXML("GetOracleHome");
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				strOut = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();
				doc.LoadXml(strOut);
				if (GetXmlCommand(doc) == "ReturnGetOracleHome")
				{
					if (GetXmlAttribute(doc, 0, "Enabled").ToUpper() == "TRUE")
					{
						Enabled = true;
					}
					aNodeList = doc.DocumentElement.GetElementsByTagName(@"OracleHome");
					if (aNodeList.Count > 0)
					{
						aOracleHome = new OracleHome[aNodeList.Count];
						for (i = 0; i < aNodeList.Count; i++)
						{
							aOracleHome[i].HomeReg = GetXmlAttribute(doc, i + 1, "HomeReg");
							aOracleHome[i].HomeName = GetXmlAttribute(doc, i + 1, "HomeName");
							aOracleHome[i].Home = GetXmlAttribute(doc, i + 1, "Home");
							aOracleHome[i].SID = GetXmlAttribute(doc, i + 1, "SID");
							aOracleHome[i].NLS_Lang = GetXmlAttribute(doc, i + 1, "NLS_Lang");
							aOracleHome[i].SQLPath = GetXmlAttribute(doc, i + 1, "SQLPath");

							aErrorCode = GetXmlAttribute(doc, i + 1, "BinExistCode");
							if (string.IsNullOrEmpty(aErrorCode))
							{
								aOracleHome[i].BinExist = GetXmlAttribute(doc, i + 1, "BinExist");
							}
							else
							{
								// When a code is present, the shown text is the resource string
								// with that name, formatted with the matching Name attribute.
								// Without a code, the attribute text is used directly.
								aOracleHome[i].BinExist = string.Format(ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ResourceManager.GetString(aErrorCode), GetXmlAttribute(doc, i + 1, "BinExistName"));
							}

							aErrorCode = GetXmlAttribute(doc, i + 1, "BinInPathCode");
							if (string.IsNullOrEmpty(aErrorCode))
							{
								aOracleHome[i].BinInPath = GetXmlAttribute(doc, i + 1, "BinInPath");
							}
							else
							{
								aOracleHome[i].BinInPath = string.Format(ZenmeMex.Oracle.ConnectionPoolWrapper.rsConnectionPoolCommon.ResourceManager.GetString(aErrorCode), GetXmlAttribute(doc, i + 1, "BinInPathName"));
							}

							aOracleHome[i].ClientDLL = GetXmlAttribute(doc, i + 1, "ClientDLL");
							aOracleHome[i].ClientVersion = GetXmlAttribute(doc, i + 1, "ClientVersion");

							if (GetXmlAttribute(doc, i + 1, "ValidHome").ToUpper() == "TRUE")
							{
								aOracleHome[i].ValidHome = true;
							}
							else
							{
								aOracleHome[i].ValidHome = false;
							}
							if (GetXmlAttribute(doc, i + 1, "OracleDefaultHome").ToUpper() == "TRUE")
							{
								aOracleHome[i].OracleDefault = true;
							}
							else
							{
								aOracleHome[i].OracleDefault = false;
							}
							if (GetXmlAttribute(doc, i + 1, "CurrentHome").ToUpper() == "TRUE")
							{
								aOracleHome[i].CurrentHome = true;
							}
							else
							{
								aOracleHome[i].CurrentHome = false;
							}

							if (GetXmlAttribute(doc, i + 1, "DefaultHome").ToUpper() == "TRUE")
							{
								aOracleHome[i].DefaultHome = true;
							}
							else
							{
								aOracleHome[i].DefaultHome = false;
							}

							if (GetXmlAttribute(doc, i + 1, "InstantClient").ToUpper() == "TRUE")
							{
								aOracleHome[i].InstantClient = true;
							}
							else
							{
								aOracleHome[i].InstantClient = false;
							}
						}
					}
					bolResult = true;
				}
			}
			return bolResult;
		}

		public static void ModifyOracleHome(string aOracleHome, bool SaveHome)
		{
			string xmlCommand;
			xmlCommand = CommandXMLWithOracleHome("UpdateOracleHome", aOracleHome, SaveHome);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				FConnectionPool.Execute(xmlCommand);
			}
		}

		/// <summary>
		/// Prepends the home and its bin folder to PATH and returns the previous PATH for
		/// ResetEnvironment. Example: home H and PATH P give "H;H\bin;P".
		/// </summary>
		public static string SetEnvironment(string aHomePath)
		{
			string strPath = "";

			strPath = Environment.GetEnvironmentVariable("PATH");
			aHomePath = aHomePath + ";" + aHomePath + @"\bin;" + strPath;
			Environment.SetEnvironmentVariable("PATH", aHomePath);

			return strPath;
		}

		public static void ResetEnvironment(string aPath)
		{
			Environment.SetEnvironmentVariable("PATH", aPath);
		}

		/// <summary>
		/// Sends only the profile string and rebuilds the display text from the returned user,
		/// server, mode and method. Returns null when the pool is absent or the reply differs,
		/// because LookupDisplay is never set in that case.
		/// </summary>
		public static string ReverseConnectionString(string aProfileString)
		{
			ConnectionProfile[] aProfile = new ConnectionProfile[1];
			aProfile[0].ProfileString = aProfileString;
			
			string xmlCommand = CommandXMLWithProfile("ReverseConnectionString", aProfile[0]);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				
				string strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnConnectionString")
				{
					aProfile[0].LoginName = GetConnectionNodeValue(doc, 0, "User");
					aProfile[0].Host = GetConnectionNodeValue(doc, 0, "Server");
					aProfile[0].ConnectAs = ConnectionProfile.ParseConnectMode(GetXmlAttribute(doc, 0, "Mode").ToUpper());
					aProfile[0].ConnectMethod = (OraConnectMethod)Enum.Parse(typeof(OraConnectMethod), GetXmlAttribute(doc, 0, "Method").ToUpper());
					BuildConnectString(ref aProfile[0]);
				}
			}
			return aProfile[0].LookupDisplay;
		}

		/// <summary>
		/// Leaves the ref arguments unchanged when the reply is not ReturnConnectionString.
		/// </summary>
		public static void ReverseConnectionString(string aProfileString, ref string aUserName, ref string aHost, ref OraConnectMode aMode)
		{
			ConnectionProfile[] aProfile = new ConnectionProfile[1];
			aProfile[0].ProfileString = aProfileString;
			
			string xmlCommand = CommandXMLWithProfile("ReverseConnectionString", aProfile[0]);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				
				string strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnConnectionString")
				{
					aUserName = GetConnectionNodeValue(doc, 0, "User");
					aHost = GetConnectionNodeValue(doc, 0, "Server");
					aMode = ConnectionProfile.ParseConnectMode(GetXmlAttribute(doc, 0, "Mode").ToUpper());
				}
			}
		}

		public static bool FormCheckProfile(string[] aList)
		{
			if (TConnectionManager.IsConnectionProfileValid(aList, TBaseCommon.ProductModule.ProductModule_None) == TConnectionManager.DONE)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Database versions seen per module. Within this class only AddModuleVersionPairToList
        /// writes to it, under SynLock, and always with a count of 0.
        /// </summary>
        public static Dictionary<ModuleVersionPair, int> ModuleDBVerUsage = new Dictionary<ModuleVersionPair, int>();

        /// <summary>
        /// Adds each pair only once. Whether a pair is a duplicate is decided by
        /// ModuleVersionPair's equality.
        /// </summary>
        public static void AddModuleVersionPairToList(string aModuleName, string aDBVersion)
        {
            lock (SynLock)
            {
                ModuleVersionPair aPair = new ModuleVersionPair(aModuleName, aDBVersion);
                if (!ModuleDBVerUsage.ContainsKey(aPair))
                {
                    ModuleDBVerUsage.Add(aPair, 0);
                }
            }
        }

		/// <summary>
		/// Entry point for checking a set of profile strings. A set that already passed is answered
		/// from KnownValidConnectionProfile without contacting the pool. Otherwise a usable Oracle
		/// home is required before CheckAndGetProfile runs. On failure the check-profile form
		/// decides the result; on success the set and its versions are cached.
		/// </summary>
		public static int IsConnectionProfileValid(string[] aList, TBaseCommon.ProductModule aCaller)
		{
            int result = FAILED;
			DataTable tempDataTable = new DataTable("TempProfiles");
			ConnectionProfile[] aProfileList = new ConnectionProfile[aList.Length];
			int i = 0;
			string[] aDBVersion = new string[aList.Length];

			foreach (var item in aList)
			{
				aProfileList[i].ProfileString = item;
				i++;
			}

			QAITOverride(aProfileList);
            string id = ToKeyIsConnectionProfileValid(aProfileList);
			// The key is built after QAITOverride, which never changes ProfileString, so it
			// matches the caller's list.
			if (KnownValidConnectionProfile.ContainsKey(id))
			{
				result = DONE;
				aDBVersion = KnownValidConnectionProfile[id];
			}
			else if(HasValidOracleHome())
			{
				int aFound = TConnectionManager.CheckAndGetProfile(ref aProfileList, ref tempDataTable, ref aDBVersion);
				if (aFound == FAILED)
				{
				    if ((MainChildForm.Form != null) && (MainChildForm.Form.IsHandleCreated))
					{
                        // Runs on the UI thread through Invoke when the main form exists. Invoke
                        // passes the arguments packed in an object array.
                        result = (int)MainChildForm.Form.Invoke(new CheckConnProfileHandler(CheckConnProfile), aList, tempDataTable, aProfileList, aDBVersion);
					}
					else
					{
                        result = TConnectionManager.CheckConnProfile(aList, tempDataTable, aProfileList, ref aDBVersion);
					}
				}
				else if (aFound == CANCEL)
				{
					result = CANCEL;
					// Login page cancel.
				}
				else
				{
					result = DONE;
                    // Entries are only ever added in this class, so a validated set stays valid
                    // for the rest of the process.
                    KnownValidConnectionProfile[id] = aDBVersion;
                }
			}
			// Module usage is recorded for cached and fresh successes alike.
			if (result == DONE && aCaller != TBaseCommon.ProductModule.ProductModule_None)
			{
				foreach(var tmpDBVersion in aDBVersion)
				{
					AddModuleVersionPairToList(aCaller.ToString(), tmpDBVersion);
				}
			}
			return result;
		}

        /// <summary>
        /// Keyed by ToKeyIsConnectionProfileValid. Each value holds the database versions from the
        /// check that succeeded.
        /// </summary>
        private static ConcurrentDictionary<string, string[]> KnownValidConnectionProfile = new ConcurrentDictionary<string, string[]>();
        /// <summary>
        /// Used as a set: each value equals its key.
        /// </summary>
        private static ConcurrentDictionary<string, string> KnownConnectedConnectionProfile = new ConcurrentDictionary<string, string>();

		/// <summary>
		/// Wraps each string in bars and joins them. Example: ["A", "B"] gives "|A||B|", so order
		/// matters and ["B", "A"] is a different key.
		/// </summary>
		private static string ToKeyIsConnectionProfileValid(ConnectionProfile[] aProfileList)
        {
            var r = string.Empty;
            foreach (var p in aProfileList)
            {
                r = r + "|" + p.ProfileString + "|";
            }
            return r;
        }

        /// <summary>
        /// Answers from the cache when the same list was found connected before. Otherwise it asks
        /// the pool and caches only a DONE result.
        /// </summary>
        public static int IsConnected(string[] aList)
        {
            var id = ToKeyIsConnected(aList);
            if (KnownConnectedConnectionProfile.ContainsKey(id))
                return DONE;
            ConnectionProfile[] aProfileList = new ConnectionProfile[aList.Length];
            int i = 0;

            foreach (var item in aList)
            {
                aProfileList[i].ProfileString = item;
                i++;
            }

            QAITOverride(aProfileList);
            var aHost = "";
            var aStatus = false;
            var aSingle = false;

            var r = TConnectionManager.IsConnected(aProfileList, out aHost, out aStatus, out aSingle);
            if (r == DONE)
            {
                KnownConnectedConnectionProfile[id] = id;
            }

            return r;

        }

        private static string ToKeyIsConnected(string[] aList)
        {
            var r = string.Empty;
            foreach (var p in aList)
            {
                r = r + "|" + p + "|";
            }
            return r;
        }

        /// <summary>
        /// Copies QAIT_Profile settings onto a one-element list whose ProfileString equals it
        /// exactly. The pin is copied when non-blank, OraHome when non-null, and the instant-client
        /// pair when enabled. Returns whether anything was copied; lists of any other length are
        /// left alone.
        /// </summary>
        public static bool QAITOverride(ConnectionProfile[] aProfileList)
        {
            var overriden = false;
            if (aProfileList.Length == 1)
            {
                if (string.Equals(aProfileList[0].ProfileString, QAIT_Profile.ProfileString))
                {
                    if (!string.IsNullOrWhiteSpace(QAIT_Profile.Pin))
                    {
                        aProfileList[0].Pin = QAIT_Profile.Pin;
                        overriden = true;
                    }
                    if (QAIT_Profile.OraHome != null)
                    {
                        aProfileList[0].OraHome = QAIT_Profile.OraHome;
                        overriden = true;
                    }
                    if (QAIT_Profile.InstantClient)
                    {
                        aProfileList[0].InstantClient = QAIT_Profile.InstantClient;
                        aProfileList[0].InstantClientPath = QAIT_Profile.InstantClientPath;
                        overriden = true;
                    }
                }
            }
            return overriden;
        }

        /// <summary>
        /// Guards ModuleDBVerUsage.
        /// </summary>
        public static object SynLock = new object();

        /// <summary>
        /// Settings that replace those of a matching single profile in QAITOverride.
        /// CheckAndGetProfile also opens this profile once with NewConnection.
        /// </summary>
        public static ConnectionProfile QAIT_Profile;

        /// <summary>
        /// Fills aProfile from the data the pool has stored for its ProfileString: mode, method,
        /// home, flags, decrypted pin and connection details, then LookupDisplay. OracleVersion
        /// changes only when the reply carries it. Returns FAILED and leaves aProfile as given when
        /// the reply differs.
        /// </summary>
        public static int RequestLoginInfo(ref ConnectionProfile aProfile)
		{
			int result = TConnectionManager.FAILED;
			string strOut;
			string xmlCommand = CommandXMLWithProfile("RequestConnectInformation", aProfile);
			InitializeCOMReference();

			if (FConnectionPool != null)
			{
				strOut = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strOut);
				if (GetXmlCommand(doc) == "ReturnConnectInformation")
				{
					aProfile.ConnectAs = ConnectionProfile.ParseConnectMode(GetXmlAttribute(doc, 0, "Mode").ToUpper());
					// Enum.Parse throws on a missing or unknown method name.
					aProfile.ConnectMethod = (OraConnectMethod)Enum.Parse(typeof(OraConnectMethod), GetXmlAttribute(doc, 0, "Method").ToUpper());
					aProfile.OraHome = GetXmlAttribute(doc, 0, "Home");
					if (GetXmlAttribute(doc, 0, "DefaultHome").ToUpper() == "TRUE")
					{
						aProfile.SaveHome = true;
					}
					else
					{
						aProfile.SaveHome = false;
					}
					if (GetXmlAttribute(doc, 0, "InstantClient").ToUpper() == "TRUE")
					{
						aProfile.InstantClient = true;
					}
					else
					{
						aProfile.InstantClient = false;
					}
					if (!string.IsNullOrEmpty(GetXmlAttribute(doc, 0, "OracleVersion")))
					{
						aProfile.OracleVersion = int.Parse(GetXmlAttribute(doc, 0, "OracleVersion"));
					}

					if (GetXmlAttribute(doc, 0, "Save").ToUpper() == "TRUE")
					{
						aProfile.SavePin = true;
					}
					else
					{
						aProfile.SavePin = false;
					}
					aProfile.LoginName = GetConnectionNodeValue(doc, 0, "User");
					// Decrypts with the LoginName just read, which must match the salt used when
					// CreateConnectionProfileNode encrypted the pin.
					aProfile.Pin = ZenmeMex.Oracle.ConnectionPoolWrapper.TConnectionManager.Encryption(aProfile.LoginName, GetConnectionNodeValue(doc, 0, "Password"), false);
					aProfile.Host = GetConnectionNodeValue(doc, 0, "Server");
					aProfile.CurrentSchema = GetConnectionNodeValue(doc, 0, "CurrentSchema");
					aProfile.DirectHost = GetConnectionNodeValue(doc, 0, "Host");
					aProfile.ServiceName = GetConnectionNodeValue(doc, 0, "ServiceName");
					aProfile.SID = GetConnectionNodeValue(doc, 0, "SID");
					aProfile.Port = GetConnectionNodeValue(doc, 0, "Port");

					aProfile.LDAPDesc = GetConnectionNodeValue(doc, 0, "LDAP");

					aProfile.InstantClientPath = GetConnectionNodeValue(doc, 0, "InstantClientPath");

					TConnectionManager.BuildConnectString(ref aProfile);
					result = TConnectionManager.DONE;
				}
			}

			return result;
		}

		#region Save password feature

		/// <summary>
		/// Save the new password to the current used connection profile.
		/// </summary>
		/// <param name="aRow"></param>
		/// <param name="bolSavePassword"></param>
		/// <param name="dt"></param>
		/// <param name="errmsg"></param>
		/// <returns></returns>
		public static bool SavePasswordChanged(DataRow aRow, bool bolSavePassword, ref DataTable dt, out string errmsg)
        {
            // Rebuilds a profile from a cache row. A ConnectAs text that matches no mode leaves
            // the mode at its default. Only FAILED from ModifyConnection counts as failure, so
            // CANCEL also returns true and updates ConnProfileChgDateTime.
            ZenmeMex.Common.DebugLog.TLogMessage.EnterMethod(LogCategory.Connection, "Start saving password");
			ConnectionProfile aProfile = new ConnectionProfile();
			bool result = false;
			aProfile.Host = aRow["Host"].ToString();
			aProfile.LoginName = aRow["LoginName"].ToString();
			aProfile.Pin = aRow["Password"].ToString();
			if (aRow["ConnectAs"].ToString() == OraConnectMode.NORMAL.ToString())
			{
				aProfile.ConnectAs = OraConnectMode.NORMAL;
			}
			else if (aRow["ConnectAs"].ToString() == OraConnectMode.SYSDBA.ToString())
			{
				aProfile.ConnectAs = OraConnectMode.SYSDBA;
			}
			else if (aRow["ConnectAs"].ToString() == OraConnectMode.SYSOPER.ToString())
			{
				aProfile.ConnectAs = OraConnectMode.SYSOPER;
			}
			aProfile.SavePin = bolSavePassword;
			aProfile.ProfileString = aRow["ProfileString"].ToString();

			if (TConnectionManager.ModifyConnection(ref aProfile, ref dt) == TConnectionManager.FAILED)
			{
				errmsg = aProfile.ErrorMessage;
			}
			else
			{
				errmsg = null;
				TConnectionManager.ConnProfileChgDateTime = DateTime.Now;
                result = true;
			}

            ZenmeMex.Common.DebugLog.TLogMessage.ExitMethod(LogCategory.Connection, "End saving password");
			return result;
		}
		#endregion

		/// <summary>
		/// Ensure the passwords of the list of ProfileStrings is saved to Qandadb.dll during the execution of SQL Optimizer for Oracle.
		/// </summary>
		/// <param name="profileStrings"></param>
		/// <param name="promptCaption"></param>
		/// <param name="promptContent"></param>
		/// <returns></returns>
		public static bool EnsureConnectionPasswordSaved(string[] profileStrings, string promptCaption, string promptContent)
		{
			// For each requested string, takes the first cache row whose ProfileString matches
			// ignoring case and whose SavePassword is false. The dictionary acts as a set, so each
			// row is collected once. If no such rows exist, true is returned without asking. After
			// a Yes, each row is saved with the flag on, and the first failure shows its message
			// and returns false.
			DataTable dt = new DataTable();
			Dictionary<DataRow, DataRow> passwordSaveFalseRows = new Dictionary<DataRow, DataRow>();

			if (RetrieveConnectionProfile(ref dt) == TConnectionManager.DONE)
			{
				foreach (string connectionProfile in profileStrings)
				{
					foreach (DataRow row in dt.Rows)
					{
						if (string.Equals((string)row["ProfileString"], connectionProfile, StringComparison.InvariantCultureIgnoreCase)
							&& ((bool)row["SavePassword"]) == false)
						{
							passwordSaveFalseRows[row] = row;
							break;
						}
					}
				}
			}
			else
			{
				return false;
			}

			if (passwordSaveFalseRows.Keys.Count > 0)
			{
				if (ShowMessage.Question(promptContent, promptCaption, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					DataTable dt2 = new DataTable();
					string errmsg;
					foreach (DataRow aRow in passwordSaveFalseRows.Keys)
					{
						if (!SavePasswordChanged(aRow, true, ref dt2, out errmsg))
						{
							ShowMessage.Error(errmsg, MessageBoxButtons.OK);
							return false;
						}
					}
					return true;//Valid profile exists now.
				}
				else
				{
					return false;//No valid profile
				}
			}
			else
				return true;//All password saved, valid profile exists now.
		}

		/// <summary>
		/// Only the exact lowercase "true" counts.
		/// </summary>
		public static bool IsConnectionExaData(string aConnectionProfile)
		{
			ConnectionProfile[] aProfile = new ConnectionProfile[1];
			aProfile[0].ProfileString = aConnectionProfile;

			string xmlCommand = CommandXMLWithProfile("IsExaData", aProfile[0]);
			InitializeCOMReference();
			if (FConnectionPool != null)
			{
				
				string strResult = FConnectionPool.Execute(xmlCommand);

				SecurityXmlDocument doc = new SecurityXmlDocument();

				doc.LoadXml(strResult);
				if (GetXmlCommand(doc) == "ReturnIsExaData")
				{
					return (GetXmlAttribute(doc, 0, "IsExaData") == "true");
				}
			}
			return false;
		}

        /// <summary>
        /// Shows an error and returns false only when GetOracleHome produced no array, that is,
        /// when the command failed or listed no homes. The validity flags of the listed homes are
        /// not checked.
        /// </summary>
        public static bool HasValidOracleHome()
        {
            bool isValid = true;

            bool enabled;
            OracleHome[] aOracleHome;

            GetOracleHome(out enabled, out aOracleHome);
            
            if (aOracleHome == null)
            {
                isValid = false;
                ShowMessage.Error(string.Format(rsConnectionPoolCommon.NoValidOracleClient64, Environment.NewLine + Environment.NewLine), MessageBoxButtons.OK);
            }

            return isValid;
        }

        #region License APIs
        public static void PromptLicense()
        {
            PromptLicense(string.Empty, string.Empty);
        }

        /// <summary>
        /// Without a key, the stored key, site message and trial flag are fetched from the pool
        /// first. The license is applied before the dialog opens so the form can show its details.
        /// If applying fails, the dialog's ValidLicenseKey decides the result after it closes.
        /// </summary>
        public static bool PromptLicense(string aLicenseKey, string aSiteMessage)
        {
            bool result = true;
            string strOut;
            bool trialing = false;

            if (string.IsNullOrEmpty(aLicenseKey))
            {
                string xmlCommand;
                xmlCommand = CommandXML("PromptLicense");
                InitializeCOMReference();
                if (FConnectionPool != null)
                {
                    strOut = FConnectionPool.Execute(xmlCommand);

                    SecurityXmlDocument doc = new SecurityXmlDocument();

                    doc.LoadXml(strOut);
                    if (GetXmlCommand(doc) == "ReturnPromptLicense")
                    {
                        if (GetXmlAttribute(doc, 0, "CPMKey").ToUpper() == "TRUE")
                        {
                            trialing = true;
                        }
                        else
                        {
                            trialing = false;
                        }
                        aLicenseKey = GetXmlAttribute(doc, 0, "LicenseKey");
                        aSiteMessage = GetXmlAttribute(doc, 0, "SiteMessage");
                    }
                }
            }

            using (frmLicensing frm = new frmLicensing(aLicenseKey, aSiteMessage, trialing, LanguageName_ForApplication))
            {
                {
                    result = ApplyLicense(frm, aLicenseKey, aSiteMessage, false);
                }
                frm.ShowDialog();
                if (!result)
                {
                    result = frm.ValidLicenseKey;
                }
            }
			
            return result;
        }

        /// <summary>
        /// Sends the key and copies every reply attribute into LicenseDetails for display. Returns
        /// true only when the reply says Valid TRUE; any missing boolean reads as false.
        /// </summary>
        public static bool ApplyLicense(frmLicensing Licensing, string aLicenseKey, string aSiteMessage, bool aUserInputKey)
        {
            string strOut;
            InfoForApplyLicense aInfo = new InfoForApplyLicense();
            LicenseDetails aInfoDetail = new LicenseDetails();

            aInfo.Key = aLicenseKey;
            aInfo.SiteMessage = aSiteMessage;
            aInfo.UserInput = aUserInputKey;

            string xmlCommand;
            xmlCommand = CommandXMLWithApplyLicense("ApplyLicense", aInfo);
            InitializeCOMReference();
            if (FConnectionPool != null)
            {
                strOut = FConnectionPool.Execute(xmlCommand);

                SecurityXmlDocument doc = new SecurityXmlDocument();

                doc.LoadXml(strOut);
                if (GetXmlCommand(doc) == "ReturnApplyLicense")
                {
                    aInfoDetail.TrialBoxMsg = GetXmlAttribute(doc, 0, "TrialBoxMsg");
                    aInfoDetail.TrialBoxMsgType = GetXmlAttribute(doc, 0, "TrialBoxMsgType");
                    aInfoDetail.KeyType = GetXmlAttribute(doc, 0, "KeyType");
                    aInfoDetail.ProductName = GetXmlAttribute(doc, 0, "ProductName");
                    aInfoDetail.LicenseNumber = GetXmlAttribute(doc, 0, "LicenseNumber");

                    aInfoDetail.Quantity = GetXmlAttribute(doc, 0, "Quantity");
                    aInfoDetail.QuantityType = GetXmlAttribute(doc, 0, "QuantityType");
                    aInfoDetail.Options = GetXmlAttribute(doc, 0, "Options");
                    aInfoDetail.RemainingTrial = GetXmlAttribute(doc, 0, "RemainingTrial");
                    aInfoDetail.ExpirationDate = GetXmlAttribute(doc, 0, "ExpirationDate");
                    aInfoDetail.ErrMsg = GetXmlAttribute(doc, 0, "ErrorMessage");
                    if (GetXmlAttribute(doc, 0, "CPMKey").ToUpper() == "TRUE")
                    {
                        aInfoDetail.IsQSAuth = true;
                    }
                    else
                    {
                        aInfoDetail.IsQSAuth = false;
                    }
                    if (GetXmlAttribute(doc, 0, "ShowTrialBox").ToUpper() == "TRUE")
                    {
                        aInfoDetail.ShowTrialBox = true;
                    }
                    else
                    {
                        aInfoDetail.ShowTrialBox = false;
                    }
                    if (GetXmlAttribute(doc, 0, "Expired").ToUpper() == "TRUE")
                    {
                        aInfoDetail.Expired = true;
                    }
                    else
                    {
                        aInfoDetail.Expired = false;
                    }
                    if (GetXmlAttribute(doc, 0, "Subscription").ToUpper() == "TRUE")
                    {
                        aInfoDetail.Subscription = true;
                    }
                    else
                    {
                        aInfoDetail.Subscription = false;
                    }
                    Licensing.ShowLicenseDetails(aInfoDetail);
                    if (GetXmlAttribute(doc, 0, "Valid").ToUpper() == "TRUE")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True only for Valid TRUE. A missing pool or any other reply gives false.
        /// </summary>
        public static bool ValidLicense()
        {
            string strOut;
            string xmlCommand;
            xmlCommand = CommandXML("ValidLicense");
            InitializeCOMReference();
            if (FConnectionPool != null)
            {
                strOut = FConnectionPool.Execute(xmlCommand);
                SecurityXmlDocument doc = new SecurityXmlDocument();

                doc.LoadXml(strOut);
                if (GetXmlCommand(doc) == "ReturnValidLicense")
                {
                    if (GetXmlAttribute(doc, 0, "Valid").ToUpper() == "TRUE")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// VersionType or MagnitudeBased values that match no case leave those fields at their
        /// defaults. Expiry comes from the day count below, except for Beta versions.
        /// </summary>
        public static LicenseInfo GetLicenseInfo()
        {

            string strOut, strTemp, strMagnitude;
            LicenseInfo aInfo = new LicenseInfo();
            string xmlCommand;
            xmlCommand = CommandXML("GetLicenseInfo");
            InitializeCOMReference();

            if (FConnectionPool != null)
            {
                strOut = FConnectionPool.Execute(xmlCommand);

                SecurityXmlDocument doc = new SecurityXmlDocument();

                doc.LoadXml(strOut);
                if (GetXmlCommand(doc) == "ReturnGetLicenseInfo")
                {
                    aInfo.Key = GetXmlAttribute(doc, 0, "LicenseKey");
                    aInfo.SiteMessage = GetXmlAttribute(doc, 0, "SiteMessage");
                    aInfo.BetaMessage = GetXmlAttribute(doc, 0, "BetaMessage");

                    strTemp = GetXmlAttribute(doc, 0, "VersionType");
                    if (strTemp == "Unlicensed") { aInfo.Version = ProductVersion.Unlicensed; }
                    else if (strTemp == "Trial") { aInfo.Version = ProductVersion.Trial; }
                    else if (strTemp == "Production") { aInfo.Version = ProductVersion.Production; }
                    else if (strTemp == "Beta") { aInfo.Version = ProductVersion.Beta; }

                    if (GetXmlAttribute(doc, 0, "Expired").ToUpper() == "TRUE")
                    {
                        aInfo.Expired = true;
                    }
                    else
                    {
                        aInfo.Expired = false;
                    }

                    strMagnitude = GetXmlAttribute(doc, 0, "MagnitudeBased");
                    if (strMagnitude == "Seat") { aInfo.LicenseMagnitudeBased = MagnitudeBased.Seat; }
                    else if (strMagnitude == "Server") { aInfo.LicenseMagnitudeBased = MagnitudeBased.Server; }
                    else if (strMagnitude == "CPU Socket") { aInfo.LicenseMagnitudeBased = MagnitudeBased.CPUSocket; }
                    else if (strMagnitude == "CPU") { aInfo.LicenseMagnitudeBased = MagnitudeBased.CPU; }

                    if (GetXmlAttribute(doc, 0, "Enterprise").ToUpper() == "TRUE")
                    {
                        aInfo.Enterprise = true;
                    }
                    else
                    {
                        aInfo.Enterprise = false;
                    }

                    aInfo.DaysLeft = TCommon.TryParseIntWithConversion(GetXmlAttribute(doc, 0, "DaysLeft"));
                    aInfo.TrialLeft = TCommon.TryParseIntWithConversion(GetXmlAttribute(doc, 0, "TrialLeft"));
                    aInfo.Quantity = TCommon.TryParseIntWithConversion(GetXmlAttribute(doc, 0, "Quantity"));
                    // Example: DaysLeft 30 gives a date 30 days after today. Beta versions replace
                    // this with a fixed expiry and recompute DaysLeft and Expired from it.
                    aInfo.ExpiryDate = DateTime.Today.AddDays(aInfo.DaysLeft);

                    if (aInfo.Version == ProductVersion.Beta)
                    {
                        aInfo.ExpiryDate = new DateTime(2016, 4, 30);
                        aInfo.DaysLeft = (aInfo.ExpiryDate - DateTime.Today).Days;
                        aInfo.Expired = aInfo.DaysLeft <= 0;
                    }
                }
            }
            return aInfo;
        }

        public static void SetLicense(string aKey, string aSiteMsg, string aKeyType)
        {
            string xmlCommand;
            xmlCommand = CommandXMLWithLicense("SetLicense", aKey, aSiteMsg, aKeyType);
            InitializeCOMReference();
            if (FConnectionPool != null)
            {
                FConnectionPool.Execute(xmlCommand);
            }
        }

        #endregion

        /// <summary>
        /// Passes MainHandle to the pool object without creating it first. The object must already
        /// exist, as it normally does after the static constructor's query, unless
        /// FreeConnectionPool has cleared it.
        /// </summary>
        public static void AssignWindowHandle()
        {
            {
                FConnectionPool.MainHandle = MainHandle;
            }
        }

        /// <summary>
        /// Window handle handed to the pool by AssignWindowHandle. It stays zero until set.
        /// </summary>
        public static IntPtr MainHandle = IntPtr.Zero;
    }
}
