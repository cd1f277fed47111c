using System;
using System.Security;
using ZenmeMex.Common.Foundation;
using Devart.Data.Oracle;
using System.ComponentModel;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
	/// <summary>
	/// Values are fixed explicitly, so reordering members keeps their numeric meaning.
	/// </summary>
	public enum ConnectionType
	{
		NewConnection		= 0,
		ModifyConnection	= 1,
		CheckConnection		= 2,
	}

	#region TOraConnectMode

    /// <summary>
    /// Oracle session mode
    /// </summary>
	public enum OraConnectMode
	{
		/// <summary>
		/// Explicit values keep stored or converted modes stable; a string that matches none of
		/// them has its own error text.
		/// </summary>
		NORMAL		        = 0,
		SYSDBA	        = 1,
		SYSOPER			= 2
	}

    #endregion

    #region TOraConnectMethod

    /// <summary>
    /// Represents mode by which to connect to the Oracle database.
    /// </summary>
	public enum OraConnectMethod
	{
        /// <summary>
        /// Numeric values are set explicitly, so adding a method means appending a new number
        /// rather than inserting one.
        /// </summary>
        TNS			    = 0,
		/// <summary>
		/// Connection will be established using Easy Connect (EZCONNECT) without TNSNames
		/// </summary>
        DIRECT			= 1,
        /// <summary>
        /// Connects by SID instead of service name; its display text shows a SID and a PIN.
        /// </summary>
        DIRECTSID       = 2,
        /// <summary>
        /// Shown to the user with its own display text; its connection text carries an extra
        /// description.
        /// </summary>
        LDAP            = 3
	}

    #endregion

    /// <summary>
    /// Encapsulates information within License Key
    /// </summary>
    /// <seealso cref="ConnectionPool.CheckLicenseKey"/>
    /// <seealso cref="ConnectionPool.ApplyLicenseKey"/>
    /// <seealso cref="ConnectionPool.GetRemainingTrialTime"/>
    public struct LicenseInfo
    {
        /// <summary>
        /// A default-constructed value has a null Key, zero DaysLeft, TrialLeft and Quantity, and
        /// Version Trial, since Trial is zero.
        /// </summary>
        public String Key ;
        public String SiteMessage; 
        public ProductVersion Version;
        /// <summary>
        /// A default value here is DateTime.MinValue, so check Expired or DaysLeft rather than
        /// comparing this date alone.
        /// </summary>
        public DateTime ExpiryDate ;          
        public Int32 DaysLeft;
        public Boolean Expired ;
        public Int32 TrialLeft;
        public Int32 Quantity ;
        /// <summary>
        /// A default value reads as Seat, because Seat is zero.
        /// </summary>
        public MagnitudeBased LicenseMagnitudeBased;
        public Boolean Enterprise;
        public String BetaMessage;    
    }

    /// <summary>
    /// Session Version/type – differentiates licensed Tuning sessions of different versions from each other.
    /// </summary>
    public enum ProductVersion
    {
        /// <summary>
        /// Product version will set this value when connection information contains details about Trail Version.
        /// </summary>
        Trial		    = 0,     
        /// <summary>
        /// Product version will set this value when connection information contains details about Production/Licensed Version.
        /// </summary>
        Production		= 1,
        /// <summary>
        /// Beta builds have their own invalid and expired message texts.
        /// </summary>
        Beta            = 2,
        /// <summary>
        /// Product version will set this value when connection information does not contains license key or when the license key is not valid.
        /// </summary>
        Unlicensed	= 3
    };

    #region TQtyType
    /// <summary>
    /// Represents magnitude based on which License Key information would be available.
    /// </summary>
    public enum QtyType
    {
        /// <summary>
        /// Number of persons/agents who can utilize the licensed product simultaneously.
        /// </summary>
        Seat = 0,
        /// <summary>
        /// Number of Machines where the enterprise product to be executed or used.
        /// </summary>
        Server = 1,
        /// <summary>
        /// Number of physical CPU sockets.
        /// </summary>
        CPUSocket = 2,
        /// <summary>
        /// Number of physical or logical processors.
        /// </summary>
        CPU = 3,
        /// <summary>
        /// Number of Database instances.
        /// </summary>
        Instance = 4,
        /// <summary>
        /// Number of physical processor cores for OS image (virtual machine).
        /// </summary>
        Core = 5,
        /// <summary>
        /// Number alloted when the Concurrent users are the licensing criteria.
        /// </summary>
        ConcurrentUser = 6,
        /// <summary>
        /// The Enterprise, Site and Unlimited variants follow in the same basic order of Seat,
        /// Server, CPUSocket, CPU, Instance, Core, ConcurrentUser, so Enterprise values are the
        /// basic ones plus 7, for example EnterpriseCPU 10 is CPU 3 plus 7.
        /// </summary>
        EnterpriseSeat = 7,
        EnterpriseServer = 8,
        EnterpriseCPUSocket = 9,
        EnterpriseCPU = 10,
        EnterpriseInstance = 11,
        EnterpriseCore = 12,
        EnterpriseConcurrentUser = 13,
        /// <summary>
        /// Site values are the basic ones plus 14, for example SiteCore 19 is Core 5 plus 14.
        /// </summary>
        SiteSeat = 14,
        SiteServer = 15,
        SiteCPUSocket = 16,
        SiteCPU = 17,
        SiteInstance = 18,
        SiteCore = 19,
        SiteConcurrentUser = 20,
        /// <summary>
        /// Unlimited Enterprise values are the basic ones plus 21, and unlimited Site values the
        /// basic ones plus 28, for example SiteUnlimitedSeat 28.
        /// </summary>
        EnterpriseUnlimitedSeat = 21,
        EnterpriseUnlimitedServer = 22,
        EnterpriseUnlimitedCPUSocket = 23,
        EnterpriseUnlimitedCPU = 24,
        EnterpriseUnlimitedInstance = 25,
        EnterpriseUnlimitedCore = 26,
        EnterpriseUnlimitedConcurrentUser = 27,
        SiteUnlimitedSeat = 28,
        SiteUnlimitedServer = 29,
        SiteUnlimitedCPUSocket = 30,
        SiteUnlimitedCPU = 31,
        SiteUnlimitedInstance = 32,
        SiteUnlimitedCore = 33,
        SiteUnlimitedConcurrentUser = 34
    }
    #endregion TQytType


    #region TLicenseKeyType
    /// <summary>
    /// Distinguish various types of License key given to <see cref="ConnectionPool"/>
    /// </summary>
    public enum LicenseKeyType
    {
        /// <summary>
        /// TERM is zero, so a default-constructed value reads as TERM, not Unknown or Invalid.
        /// </summary>
        TERM        = 0,
        Permanent	= 1,
        Trial		= 2,
        Freeware	= 3,
        Unknown		= 4,
        Invalid		= 5
    }
    #endregion TLicenseKeyType

    #region TMagnitudeBased
    /// <summary>
    /// Represents what is the measure used to provide license control.
    /// </summary>
    /// <remarks>
    /// Magnitude base can be Seat, Server, CPU Socket, CPU
    /// </remarks>
    public enum MagnitudeBased
    {
        /// <summary>
        /// Covers only the first four QtyType measures, with the same numbers, so casting between
        /// them holds only for values 0 to 3.
        /// </summary>
        Seat        = 0,
        Server      = 1,
        CPUSocket	= 2,
        CPU         = 3
    }
    #endregion TMagnitudeBased
   
    /// <summary>
    /// Encapsulates information about operating system's Oracle home
    /// </summary>
    //*******************************************************************************************
    public struct OracleHome
    {
        // Oracle home registry subkey
        public String HomeReg; 
        // Oracle home name
        public String HomeName;
        // Oracle home path
        public String Home;
        // System ID
        public String SID; 
        // Session NLS_LANG
        public String NLS_Lang;
        // Default SQL path
        public String SQLPath; 
        // Oracle binary exists
        public String BinExist; 
        // Oracle bin in path
        public String BinInPath;
        // Client / dll path
        public String ClientDLL;
        // Client version  
        public String ClientVersion;
        // Validate Oracle Ucp and Isqlplus Configurations
        public Boolean ValidHome;
        /// <summary>
        /// These flags default to false; only a detection step sets them.
        /// </summary>
        public Boolean OracleDefault;
        public Boolean CurrentHome;
        public Boolean DefaultHome;
        public Boolean InstantClient;
    }

	/// <summary>
	/// Return to caller to indicate Referred Privilege access status.
	/// </summary>
    //*******************************************************************************************
    public struct PrivAccess
    {
		/// <summary>
		/// Indication for Presence of specific privilege.
		/// </summary>
        public Boolean bHaveAccess;

        /// <summary>
        /// more information about the situation why the access is not given/available
        /// </summary>
        public String ErrorReason;

        /// <summary>
        /// oneliner description for why the access is not given/available
        /// </summary>
        public String ErrorReasonShort;

    }

    /// <summary>
    /// Privilege flags for SQL translation; all start false until checked.
    /// </summary>
    public struct SQLTranslationPriv
    {
        public bool CreateSQLTranslationProfile;
        public bool AllSQLTranslationProfiles;
        public bool AllSQLTranslations;
        public bool DBMSSQLTranslator;
    }

	#region TWMsgBoxHeader
    /// <summary>
    /// Represents a list of message(s) specific to License information
    /// </summary>
    public enum TrialMsgType
    {
        /// <summary>
        /// Member names match the resource keys of the message texts, so renaming a member breaks a
        /// lookup done by name.
        /// </summary>
        AlreadyExpired               = 0,
        TERMExpired                  = 1,
        TERMWillExpire1Day           = 2,
        /// <summary>
        /// Its text takes a day count as argument {0}, while the single-day members take none.
        /// </summary>
        TERMWillExpireDays           = 3,
        EnterpriseTERMExpired        = 4,
        EnterpriseTERMWillExpire1Day = 5,
        EnterpriseTERMWillExpireDays = 6,
        TrialExpired                 = 7,
        TrialWillExpireDays          = 8,
        TrialWillExpire1Day          = 9
    }
    #endregion TWMsgBoxHeader
}
