/*
 * Central table of string constants: internal table names, element and attribute keys, event call
 * names, flag texts, license quantity keys and SQL text fragments. Nothing here runs. Every value
 * is a C# const, so each assembly that reads one copies the value in when it is compiled, and a
 * changed value reaches that assembly only after it is rebuilt. Several constants with different
 * names carry identical text, so any code that compares strings cannot tell those constants apart.
 */
namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
   /// <summary>
   /// Only public const strings, with no state and no behavior; an instance, if created, would
   /// carry nothing.
   /// </summary>
   public class ConnConstants
   {
      /// <summary>
      /// Two data table names kept apart from the attribute keys below; the second is the one whose
      /// name marks it as temporary.
      /// </summary>
      public const string INTERNALNAME = "QuestInternalDataTable";
      public const string TEMPERRDTNAME = "QuestErrorProfileTemporaryDataTable";

      /// <summary>
      /// Keys with the CO_ prefix; CO_PARAMETER holds the same text as CA_PARAMETER further down.
      /// </summary>
      public const string CO_COMMAND = "Command";
      public const string CO_CONNECTION = "Connection";
      public const string CO_ORACLEHOME = "OracleHome";
      public const string CO_LICENSE = "License";
      public const string CO_PARAMETER = "Parameter";

      /// <summary>
      /// CA_ORAHOME and CA_HOME both hold "Home", so the two are interchangeable wherever the text
      /// alone is compared.
      /// </summary>
      public const string CA_ORAHOME = "Home";
      public const string CA_NAME = "Name";
      public const string CA_TYPE = "Type";
      public const string CA_USER = "User";
      /// <summary>
      /// The value differs from the constant's name: CA_PIN holds the text "Password", as DTCN_PIN
      /// does.
      /// </summary>
      public const string CA_PIN = "Password";
      /// <summary>
      /// CA_HOST holds "Server" while CA_DIRECTHOST holds "Host"; SERVER and QtyServer hold
      /// "Server" too.
      /// </summary>
      public const string CA_HOST = "Server";
      public const string CA_DIRECTHOST = "Host";
      public const string CA_DIRECTSERVICENAME = "ServiceName";
      /// <summary>
      /// Same text as CA_SID below.
      /// </summary>
      public const string CA_DIRECTSID = "SID";
      public const string CA_PORT = "Port";
      public const string CA_LDAP = "LDAP";
      public const string CA_METHOD = "Method";
      public const string CA_CONNECTAS = "Mode";
      /// <summary>
      /// Holds "Save", which is not the same text as DTCN_SAVEPIN's "SavePassword"; use the prefix
      /// family that matches the data being read.
      /// </summary>
      public const string CA_SAVEPIN = "Save";
      public const string CA_OVERRIDE = "OverrideSavePin";
      public const string CA_PROFILESTRING = "Profile";
      public const string CA_CURRENTSCHEMA = "CurrentSchema";
      public const string CA_SUCCESS = "Success";
      public const string CA_MESSAGE = "Message";
      public const string CA_PRIVILEGES = "Privileges";
      public const string CA_LASTCONNECTIONTIME = "LastConnectionTime";

      // Oracle Database Properties
      public const string CA_ORACLEVERSION = "OracleVersion";

      // License Properties
      public const string CA_PROMPTLICENSE = "PromptLicense";

      // Create Plan Table Properties
      public const string CA_ASKTOCREATEPLANTABLE = "AskToCreatePlanTable";
      /// <summary>
      /// Plan table keys. Name and script are separate values, so either one can be supplied
      /// without the other.
      /// </summary>
      public const string CA_PLANTABLENAME = "PlanTableName";
      public const string CA_PLANTABLESCRIPT = "PlanTableScript";

      // Data Set
      public const string CA_TABLESPACES = "TableSpaces";
      public const string CA_TABLESPACE = "TableSpace";
      /// <summary>
      /// Same text as FULLVER near the end of the class.
      /// </summary>
      public const string CA_FULLVERSION = "FullVer";

      // Performance
      public const string CA_SQLAREA = "SqlArea";
      public const string CA_SQLTEXT = "SqlText";
      public const string CA_SQLTEXTWITHNEWLINES = "SqlTextWithNewLines";
      public const string CA_OPENCURSOR = "OpenCursor";
      public const string CA_ALTERSYSTEM = "AlterSystem";
      public const string CA_SQLPLAN = "SqlPlan";
      public const string CA_SQLPLANSTATISTICSALL = "SqlPlanStatisticsAll";
      public const string CA_VBindCapture = "VBindCapture";
      public const string CA_VIEWSESSION = "ViewSession";
      public const string CA_DBMSSQL = "DBMSSql";
      /// <summary>
      /// Same text as CO_PARAMETER; the prefix alone separates the two in source.
      /// </summary>
      public const string CA_PARAMETER = "Parameter";
      public const string CA_MYSTAT = "MyStat";
      public const string CA_STATNAME = "StatName";
      public const string CA_ALTERSESSION = "AlterSession";

      // Oracle7 Properties
      public const string CA_O7DICTIONARYACCESS = "DictionaryAccessibility";

      // Privilege Properties
      public const string CA_SELECTANYTABLE = "SelectAnyTable";
      public const string CA_SELECTANYDICTIONARY = "SelectAnyDictionary";
      public const string CA_SELECTANYCATALOGROLE = "SelectAnyCatalogRole";
      public const string CA_DBAUSERS = "DbaUsers";
      /// <summary>
      /// Version and sub-version are separate keys rather than one combined string.
      /// </summary>
      public const string CA_VERSION = "Version";
      public const string CA_SUBVERSION = "SubVersion";
      public const string CA_CREATEANYOUTLINE = "CreateAnyOutline";
      public const string CA_DROPANYOUTLINE = "DropAnyOutline";
      public const string CA_ALTERANYOUTLINE = "AlterAnyOutline";
      public const string CA_OUTLNPKG = "OutlnPkg";
      public const string CA_SELECTOLHINTS = "SelectOlHints";
      public const string CA_UPDATEOLHINTS = "UpdateOlHints";
      public const string CA_DELETEOLHINTS = "DeleteOlHints";
      public const string CA_SELECTOLNODES = "SelectOlNodes";
      public const string CA_UPDATEOLNODES = "UpdateOlNodes";
      public const string CA_DELETEOLNODES = "DeleteOlNodes";
      public const string CA_SELECTOL = "SelectOl";
      public const string CA_UPDATEOL = "UpdateOl";
      public const string CA_DELETEOL = "DeleteOl";

      public const string CA_VSQL = "VSQL";

      //SQL Manager
      public const string CA_ADMINSQLMANOBJ = "AdminSQLManObj";
      public const string CA_DBAPLANBASELINE = "DBAPlanBaseline";
      public const string CA_MANAGEMENTCONFIG = "ManagementConfig";

      //Space
      public const string CA_DBADATAFILES = "DBADataFiles";

      //Oracle Execution Plan defined in the database
      public const string CA_DBMSXPLAN = "DBMSXPLAN";

      // Oracle SQL Plan Management (SPM) Evolve Advisor Task defined in the database
      public const string CA_DBMSSPM = "DBMSSPM";

      public const string CA_CREATETABLE = "CreateTable";
      public const string CA_OPTUSESQLPLANBLS = "OptUseSQLPlanBLs";

      //System Parameter
      public const string CA_SYSTEMPARAMETER = "SysParam";


      // Diagnostics & Tuning Pack
      public const string CA_AWR_SNAPSHOT = "DBAHistSnapshot";
      public const string CA_AWR_SQLTEXT = "DBAHistSqlText";
      public const string CA_AWR_SQLSTAT = "DBAHistSqlStat";
      public const string CA_AWR_WRCONTROL = "DBAHistWRControl";
      public const string CA_AWR_SQLSUMMARY = "DBAHistSQLSummary";

      /// <summary>
      /// Ten keys, one for each of the ten newline-prefixed object names defined further down,
      /// listed here in the reverse of that order.
      /// </summary>
      public const string CA_PA_ACTION_DIM = "QuestSCActionDim";
      public const string CA_PA_CLIENT_INFO_DIM = "QuestSCClientInfoDim";
      public const string CA_PA_MODULE_DIM = "QuestSCModuleDim";
      public const string CA_PA_SQL_STAT_FACT = "QuestSCSqlStatFact";
      public const string CA_PA_SQL_SYNTAX_DIM = "QuestSCSqlSyntaxDim";
      public const string CA_PA_CTRL_PYRAMID_LEVELS = "QuestCtrlPyramidLevels";
      public const string CA_PA_DB_USER_DIM = "QuestDbUserDim";
      public const string CA_PA_INSTANCE_DIM = "QuestInstanceDim";
      public const string CA_PA_PROGRAM_DIM = "QuestProgramDim";
      public const string CA_PA_TIME_DIM = "QuestTimeDim";

      // Environment

      public const string CA_Database = "DATABASE";
      public const string CA_Instance = "INSTANCE";
      public const string CA_StatLevel = "STATLEVEL";
      public const string CA_Option = "OPTION";
      public const string CA_ProductComponentVersion = "PRODUCTCOMPONENTVERSION";
      public const string CA_SGAInfo = "SGAINFO";
      public const string CA_NLSDatabase = "NLSDATABASE";
      public const string CA_NLSInstance = "NLSINSTANCE";
      public const string CA_NLSSession = "NLSSESSION";

      //SQL Translation
      public const string CA_CREATE_SQL_TRANSLATION_PROFILE = "CreateSQLTranslationProfile";
      public const string CA_ALL_SQL_TRANSLATION_PROFILES = "AllSQLTranslationProfiles";
      public const string CA_ALL_SQL_TRANSLATIONS = "AllSQLTranslations";

      public const string CA_DBMS_SQL_TRANSLATOR = "DBMSSQLTranslator";

      public const string CA_VIEWPROCESS = "ViewProcess";

      // TNSAdmin Properties
      public const string CA_ORACLEALIAS = "OracleAlias";
      public const string CA_ORACLESQLNETFILE = "SQLNetFile";
      public const string CA_ORACLETNSNAMEFILE = "TNSNamesFile";
      public const string CA_ORACLELDAP = "OracleLDAP";

      // Home Properties
      public const string CA_SAVEHOME = "SaveHome";
      public const string CA_ENABLED = "Enabled";
      public const string CA_HOMEREG = "HomeReg";

      /// <summary>
      /// CA_HOME repeats CA_ORAHOME's text and CA_SID repeats CA_DIRECTSID's, so these keys collide
      /// with those earlier ones.
      /// </summary>
      public const string CA_HOMENAME = "HomeName";
      public const string CA_HOME = "Home";
      public const string CA_SID = "SID";
      public const string CA_NLS_LANG = "NLS_Lang";
      public const string CA_SQLPATH = "SQLPath";

      /// <summary>
      /// Triple made of a base key plus Code and Name variants; the same pattern follows for
      /// BinInPath.
      /// </summary>
      public const string CA_BINEXIST = "BinExist";
      public const string CA_BINEXISTCODE = "BinExistCode";
      public const string CA_BINEXISTNAME = "BinExistName";

      /// <summary>
      /// Same base, Code and Name layout as the BinExist triple above.
      /// </summary>
      public const string CA_BININPATH = "BinInPath";
      public const string CA_BININPATHCODE = "BinInPathCode";
      public const string CA_BININPATHNAME = "BinInPathName";

      public const string CA_CLIENTDLL = "ClientDLL";
      public const string CA_CLIENTVERSION = "ClientVersion";

      public const string CA_VALIDHOME = "ValidHome";
      public const string CA_ORADEFAULTHOME = "OracleDefaultHome";

      public const string CA_CURRENTHOME = "CurrentHome";
      public const string CA_DEFAULTHOME = "DefaultHome";

      // Client properties
      public const string CA_INSTANTCLIENT = "InstantClient";
      public const string CA_INSTANTCLIENTPATH = "InstantClientPath";

      // License properties
      public const string CA_VALID = "Valid";

      // SetLicense properties
      public const string CA_QSAUTH = "CPMKey";
      public const string CA_LICENSEKEY = "LicenseKey";
      public const string CA_SITEMESSAGE = "SiteMessage";
      public const string CA_BATEMESSAGE = "BetaMessage";

      // GetLicenseInfo properties
      public const string CA_KEYTYPE = "KeyType";
      public const string CA_VERSIONTYPE = "VersionType";
      public const string CA_EXPIRED = "Expired";
      public const string CA_DAYSLEFT = "DaysLeft";
      public const string CA_TRIALLEFT = "TrialLeft";
      public const string CA_QUANTITY = "Quantity";
      public const string CA_QUANTITYTYPE = "QuantityType";
      public const string CA_MAGNITUDEBASED = "MagnitudeBased";
      public const string CA_ENTERPRISE = "Enterprise";
      /// <summary>
      /// Same text as PC_ISEXADATA, so the event name and the property key are one string.
      /// </summary>
      public const string CA_ISEXADATA = "IsExaData";
      public const string CA_CONNECTED = "Connected";
      public const string CA_SINGLECONNECT = "SingleConnection";
      public const string CA_USERINPUT = "UserInputKey";
      public const string CA_TRIALBOXMSG = "TrialBoxMsg";
      public const string CA_TRIALBOXMSGTYPE = "TrialBoxMsgType";
      public const string CA_PRODUCTNAME = "ProductName";

      public const string CA_LICENSENUMBER = "LicenseNumber";
      public const string CA_OPTIONS = "Options";
      public const string CA_REMAININGTRIAL = "RemainingTrial";
      public const string CA_EXPIRATIONDATE = "ExpirationDate";
      public const string CA_ERRORMSG = "ErrorMessage";
      public const string CA_SHOWTRIALBOX = "ShowTrialBox";
      public const string CA_SUBSCRIPTION = "Subscription";

      // GetParamValue and SetParamValue properties
      public const string CA_PARANAME = "Name";
      public const string CA_PARAVALUE = "Value";

      // Event Calls
      public const string PC_NEWCONNECTION = "NewConnection";
      public const string PC_CHANGECONNECTION = "ChangeConnection";
      public const string PC_REQUESTPROFILE = "RequestConnectionProfile";
      public const string PC_CHECKCONNECTION = "CheckConnection";
      public const string PC_RETURNPROFILE = "ReturnConnectionProfile";
      public const string PC_REQCONNECTINFO = "RequestConnectInformation";
      public const string PC_RETCONNECTINFO = "ReturnConnectInformation";
      public const string PC_REMOVECONNECTION = "RemoveConnection";
      public const string PC_FREECONNECTION = "FreeConnection";
      public const string PC_GETPRIVILEGE = "GetPrivilege";
      public const string PC_RETURNPRIVILEGE = "ReturnGetPrivilege";
      public const string PC_GETORACLEALIAS = "GetOracleAlias";
      public const string PC_GETORACLELDAP = "GetOracleLDAP";
      public const string PC_RETORACLEALIAS = "ReturnGetOracleAlias";
      public const string PC_RETORACLELDAP = "ReturnGetOracleLDAP";
      public const string PC_MODIFYORACLEHOME = "UpdateOracleHome";
      public const string PC_GETORACLEHOME = "GetOracleHome";
      public const string PC_RETORACLEHOME = "ReturnGetOracleHome";
      public const string PC_REVERSECONNSTR = "ReverseConnectionString";
      public const string PC_RETCONNSTR = "ReturnConnectionString";

      /// <summary>
      /// PC_PROMPTLICENSE holds the same text as CA_PROMPTLICENSE.
      /// </summary>
      public const string PC_PROMPTLICENSE = "PromptLicense";
      public const string PC_RETPROMPTLICENSE = "ReturnPromptLicense";

      public const string PC_APPLYLICENSE = "ApplyLicense";
      public const string PC_RETAPPLYLICENSE = "ReturnApplyLicense";

      public const string PC_VALIDLICENSE = "ValidLicense";
      public const string PC_RETVALIDLICENSE = "ReturnValidLicense";

      public const string PC_GETLICENSE = "GetLicenseInfo";
      public const string PC_RETGETLICENSE = "ReturnGetLicenseInfo";

      public const string PC_ISCONNECTED = "IsConnected";
      public const string PC_RETURNCONNECTED = "ReturnIsConnected";

      /// <summary>
      /// SetLicense has no reply constant, unlike ApplyLicense and ValidLicense above.
      /// </summary>
      public const string PC_SETLICENSE = "SetLicense";

      public const string PC_ExitApplication = "ExitApplication";

      /// <summary>
      /// Here the reply constant is declared before its request; the texts still follow the
      /// "Return" prefix pattern.
      /// </summary>
      public const string PC_RETURNGETPARAMVALUE = "ReturnGetParamValue";
      public const string PC_GETPARAMVALUE = "GetParamValue";
      public const string PC_SETPARAMVALUE = "SetParamValue";
      public const string PC_RETURNGETPARAMDEFAULTVALUE = "ReturnGetParamDefaultValue";
      public const string PC_GETPARAMDEFAULTVALUE = "GetParamDefaultValue";
      public const string PC_INITPARAM = "InitParam";

      public const string PC_RELOADPROFILE = "ReloadConnectionProfile";

      public const string PC_TESTRECONNECTIONS = "TestReconnections";
      public const string PC_RETURNTESTRECONNECTIONS = "ReturnTestReconnections";

      public const string PC_ISEXADATA = "IsExaData";
      public const string PC_RETISEXADATA = "ReturnIsExaData";

      // Actions

      public const string PC_CREATEPLANTABLE = "CreatePlanTable";
      public const string PC_RETCREATEPLANTABLE = "ReturnCreatePlanTable";


      /// <summary>
      /// Three separate truth spellings exist: AV_TRUE "TRUE", TRUE "true" and BOOL_T "T". An
      /// ordinal comparison against one of them will not match the others.
      /// </summary>
      public const string AV_TRUE = "TRUE";
      public const string AV_FALSE = "FALSE";
      public const string AV_ORACLE = "Oracle";

      /// <summary>
      /// DTCN_ keys. Several of them repeat CA_ texts, for example Message, Privileges, Method,
      /// InstantClient and LastConnectionTime.
      /// </summary>
      public const string DTCN_LOGIN_NAME = "LoginName";
      public const string DTCN_PIN = "Password";
      public const string DTCN_HOST = "Host";
      public const string DTCN_CONNECTAS = "ConnectAs";
      public const string DTCN_CONNECTAS_DISPLAY = "ConnectAsDisplay";
      public const string DTCN_SAVEPIN = "SavePassword";
      public const string DTCN_LOOKUP_DISPLY = "LookupDisplay";
      public const string DTCN_PROFILE_STR = "ProfileString";
      public const string DTCN_MESSAGE = "Message";
      public const string DTCN_PRIVILEGES = "Privileges";
      public const string DTCN_CONNECTMETHOD = "Method";
      public const string DTCN_ORACLEHOME = "OracleHome";
      public const string DTCN_DEFAULTHOME = "DefaultHome";
      public const string DTCN_ERRORMESSAGE = "ErrorMessage";
      public const string DTCN_INSTANT_CLIENT = "InstantClient";
      public const string DTCN_INSTANT_CLIENT_PATH = "InstantClientPath";
      public const string DTCN_LASTCONNECTIONTIME = "LastConnectionTime";
      public const string DTCN_LDAPDESC = "LDAPDesc";
      public const string PATH = "PATH";
      /// <summary>
      /// The escaped backslash gives a single backslash, then bin, then a semicolon, the separator
      /// between entries of a Windows PATH value.
      /// </summary>
      public const string Bin = "\\bin;";
      /// <summary>
      /// The semicolon on its own, the same separator that ends Bin.
      /// </summary>
      public const string _ = ";";

      /// <summary>
      /// Each of the ten names begins with a newline and a tab, so concatenating several of them
      /// gives one indented name per line.
      /// </summary>
      public const string QUEST_TIME_DIM = "\n\tQUEST_TIME_DIM";
      public const string QUEST_PROGRAM_DIM = "\n\tQUEST_PROGRAM_DIM";
      public const string QUEST_INSTANCE_DIM = "\n\tQUEST_INSTANCE_DIM";
      public const string QUEST_DB_USER_DIM = "\n\tQUEST_DB_USER_DIM";
      public const string QUEST_CTRL_PYRAMID_LEVELS = "\n\tQUEST_CTRL_PYRAMID_LEVELS";
      public const string QUEST_SC_SQL_SYNTAX_DIM = "\n\tQUEST_SC_SQL_SYNTAX_DIM";
      public const string QUEST_SC_SQL_STAT_FACT = "\n\tQUEST_SC_SQL_STAT_FACT";
      public const string QUEST_SC_MODULE_DIM = "\n\tQUEST_SC_MODULE_DIM";
      public const string QUEST_SC_CLIENT_INFO_DIM = "\n\tQUEST_SC_CLIENT_INFO_DIM";
      public const string QUEST_SC_ACTION_DIM = "\n\tQUEST_SC_ACTION_DIM";

      /// <summary>
      /// Both paths are relative and use single backslashes; the first is written with escapes, the
      /// second as a verbatim literal.
      /// </summary>
      public const string LicenseRtf = "Documentation\\License.rtf";
      /// <summary>
      /// ZH_CN below is the culture name that appears as the folder segment in this path.
      /// </summary>
      public const string CHSLicenseRtf = @"Documentation\zh-CN\License.rtf";
      public const string ZH_CN = "zh-CN";

      /// <summary>
      /// The first value ends with the query parameter's equals sign, so a number appended directly
      /// completes the request. The second value ends at the question mark, for callers that build
      /// the whole query.
      /// </summary>
      public const string HttpLicenseQuestComRetrieveLicenseNumber = "https://license.vendor.example/tims/keyRetrieval.do?licenseNumber=";
      public const string HttpLicenseQuestComRetrieve = "https://license.vendor.example/tims/keyRetrieval.do?";
      public const string HttpWwwQuestComCompanyContactUsAspx = "https://www.vendor.example/company/contact-us.aspx";
      public const string HttpWwwQuestComShop = "https://shop.vendor.example/682/purl-Vendor-Shop";

      /// <summary>
      /// Composite format string. For example, string.Format with "C:\Temp\" and 7 yields
      /// C:\Temp\tmp7.tmp; the first argument must end in a separator for the result to be a file
      /// inside that folder.
      /// </summary>
      public const string _0Tmp1Tmp = @"{0}tmp{1}.tmp";

      public const string SetMainHandle = "SetMainHandle";
      public const string Execute = "Execute";
      public const string SetLogDest = "SetLogDest";

      /// <summary>
      /// The path is relative to the process's current directory, not to the executable's folder.
      /// </summary>
      public const string ConnPoolLibDll = @".\ConnPoolLib.dll";

      /// <summary>
      /// Oracle workload repository views qualified with the SYS schema. Like the ten object names
      /// above, each starts with a newline and a tab.
      /// </summary>
      public const string SYSDBA_HIST_SQLSTAT = "\n\tSYS.DBA_HIST_SQLSTAT";
      public const string SYSDBA_HIST_SQLTEXT = "\n\tSYS.DBA_HIST_SQLTEXT";
      public const string SYSDBA_HIST_SNAPSHOT = "\n\tSYS.DBA_HIST_SNAPSHOT";

      /// <summary>
      /// The three Oracle connect modes; the values are upper case, as with the environment keys.
      /// </summary>
      public const string CONNMODE_NORMAL = "NORMAL";
      public const string CONNMODE_SYSDBA = "SYSDBA";
      public const string CONNMODE_SYSOPER = "SYSOPER";

      // VERIFYLICENSE MESSAGES

      public const string AlreadyExpired = "AlreadyExpired";
      public const string TERMExpired = "TERMExpired";
      public const string TERMWillExpire1Day = "TERMWillExpire1Day";
      public const string TERMWillExpireDays = "TERMWillExpireDays";

      public const string TrialExpired = "TrialExpired";
      public const string TrialWillExpireDays = "TrialWillExpireDays";
      public const string TrialWillExpire1Day = "TrialWillExpire1Day";

      public const string EnterpriseTERMExpired = "EnterpriseTERMExpired";
      public const string EnterpriseTERMWillExpire1Day = "EnterpriseTERMWillExpire1Day";
      public const string EnterpriseTERMWillExpireDays = "EnterpriseTERMWillExpireDays";

      /// <summary>
      /// Lower-case "true", which differs from AV_TRUE's "TRUE".
      /// </summary>
      public const string TRUE = "true";
      public const string ENDSAVINGPASSWORD = "End saving password";
      public const string STARTSAVINGPASSWORD = "Start saving password";

      /// <summary>
      /// Single-letter flag text.
      /// </summary>
      public const string BOOL_T = "T";

      /// <summary>
      /// CPUSOCKET holds "CPU Socket" with a space, while QtyCPUSocket holds "CPUSocket" without
      /// one. CPU, SERVER and SEAT hold the same texts as QtyCPU, QtyServer and QtySeat.
      /// </summary>
      public const string CPU = "CPU";
      public const string CPUSOCKET = "CPU Socket";
      public const string SERVER = "Server";
      public const string SEAT = "Seat";
      public const string COMMERCIAL = "Commercial";
      public const string BETA = "Beta";
      public const string PRODUCTION = "Production";
      /// <summary>
      /// TRIAL and Trial further down hold the same text, "Trial".
      /// </summary>
      public const string TRIAL = "Trial";
      public const string UNLICENSED = "Unlicensed";
      public const string TEMPPROFILES = "TempProfiles";
      public const string EXTERNAL = "EXTERNAL";
      /// <summary>
      /// Same text as CA_FULLVERSION.
      /// </summary>
      public const string FULLVER = "FullVer";

      public const string ZENMEMEX_ORACLE_MAIN_RSLAYOUTS = @"ZenmeMex.Oracle.Main.rsLayouts";

      public const string CHECK_PROFILES_GRID_XML = "CheckProfilesGrid.xml";

      public const string PROFILES = "Profiles";
      public const string ORACLE = "ORACLE";
      public const string SOFTWARE = "SOFTWARE";

      /// <summary>
      /// SPACESLASH is SLASH preceded by one space.
      /// </summary>
      public const string SLASH = "/";
      public const string SPACESLASH = " /";
      /// <summary>
      /// Starts with a newline and ends with a space, so a tablespace name appended directly
      /// follows the keyword on a new line; for example, adding USERS gives a line reading
      /// TABLESPACE USERS.
      /// </summary>
      public const string TABLESPACE = "\nTABLESPACE ";
      public const string HYPHEN = "-";
      /// <summary>
      /// Key type words. Trial here equals TRIAL above, and TERM is the same prefix used by the
      /// expiry message keys.
      /// </summary>
      public const string Permanent = "Permanent";
      public const string TERM = "TERM";
      public const string Trial = "Trial";
      public const string Freeware = "Freeware";
      public const string Unknown = "Unknown";
      public const string Invalid = "Invalid";

      /// <summary>
      /// Angle-bracketed placeholder text, not a key.
      /// </summary>
      public const string UNEXPECTED_KEY_FORMAT = "<unexpected key format>";

      public const string BetaMsgInvalidVersion = "BetaMsgInvalidVersion";
      public const string BetaMsgVersionExpired = "BetaMsgVersionExpired";

      // License status quantity keys
      public const string QtySeat = "Seat";
      public const string QtyServer = "Server";
      public const string QtyCPUSocket = "CPUSocket";
      public const string QtyCPU = "CPU";
      public const string QtyInstance = "Instance";
      public const string QtyCore = "Core";
      public const string QtyConcurrentUser = "ConcurrentUser";

      /// <summary>
      /// Enterprise plus the unit name; for example, Enterprise and Core give EnterpriseCore.
      /// </summary>
      public const string QtyEnterpriseSeat = "EnterpriseSeat";
      public const string QtyEnterpriseServer = "EnterpriseServer";
      public const string QtyEnterpriseCPUSocket = "EnterpriseCPUSocket";
      public const string QtyEnterpriseCPU = "EnterpriseCPU";
      public const string QtyEnterpriseInstance = "EnterpriseInstance";
      public const string QtyEnterpriseCore = "EnterpriseCore";
      public const string QtyEnterpriseConcurrentUser = "EnterpriseConcurrentUser";

      /// <summary>
      /// Site plus the unit name, with the same seven units.
      /// </summary>
      public const string QtySiteSeat = "SiteSeat";
      public const string QtySiteServer = "SiteServer";
      public const string QtySiteCPUSocket = "SiteCPUSocket";
      public const string QtySiteCPU = "SiteCPU";
      public const string QtySiteInstance = "SiteInstance";
      public const string QtySiteCore = "SiteCore";
      public const string QtySiteConcurrentUser = "SiteConcurrentUser";

      /// <summary>
      /// EnterpriseUnlimited plus the unit name; for example, EnterpriseUnlimitedCPU.
      /// </summary>
      public const string QtyEnterpriseUnlimitedSeat = "EnterpriseUnlimitedSeat";
      public const string QtyEnterpriseUnlimitedServer = "EnterpriseUnlimitedServer";
      public const string QtyEnterpriseUnlimitedCPUSocket = "EnterpriseUnlimitedCPUSocket";
      public const string QtyEnterpriseUnlimitedCPU = "EnterpriseUnlimitedCPU";
      public const string QtyEnterpriseUnlimitedInstance = "EnterpriseUnlimitedInstance";
      public const string QtyEnterpriseUnlimitedCore = "EnterpriseUnlimitedCore";
      public const string QtyEnterpriseUnlimitedConcurrentUser = "EnterpriseUnlimitedConcurrentUser";

      /// <summary>
      /// SiteUnlimited plus the unit name, completing five groups of seven keys each.
      /// </summary>
      public const string QtySiteUnlimitedSeat = "SiteUnlimitedSeat";
      public const string QtySiteUnlimitedServer = "SiteUnlimitedServer";
      public const string QtySiteUnlimitedCPUSocket = "SiteUnlimitedCPUSocket";
      public const string QtySiteUnlimitedCPU = "SiteUnlimitedCPU";
      public const string QtySiteUnlimitedInstance = "SiteUnlimitedInstance";
      public const string QtySiteUnlimitedCore = "SiteUnlimitedCore";
      public const string QtySiteUnlimitedConcurrentUser = "SiteUnlimitedConcurrentUser";

      /// <summary>
      /// Complete Oracle statement that turns off automatic SQL plan baseline capture for the
      /// current session only. It has no trailing semicolon.
      /// </summary>
      public const string AlterSessionSetOPTIMIZER_CAPTURE_SQL_PLAN_BASELINESFALSE = "Alter session set OPTIMIZER_CAPTURE_SQL_PLAN_BASELINES = FALSE";
   }
}
