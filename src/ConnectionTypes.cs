/*
 * Holds Oracle connection profile settings, module/version pairs and license details as plain
 * value structs. The static helpers convert between text values and enums. The license parsers
 * fall back to a default enum value when the input is null or not recognised. ParseConnectMode
 * instead throws on anything outside its three known names.
 */
using ZenmeMex.Common;
using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
  /// <summary>
  /// Because this is a struct, assigning or passing a profile copies every field, so setting Vaild
  /// or ErrorMessage on a copy does not change the caller's instance.
  /// </summary>
  public struct ConnectionProfile
  {
    public string OraHome;
    public bool SaveHome;
    public string LoginName;
    public string Pin;
    public string Host;
    public string DirectHost;
    public string ServiceName;
    public string SID;
    public string Port;
    public string LDAPDesc;
    public OraConnectMethod ConnectMethod;
    public OraConnectMode ConnectAs;
    public string LookupDisplay;
    public bool SavePin;
    public bool OverrideSavePin;
    public string ProfileString;
    public bool Vaild;
    public string CurrentSchema;
    public string ErrorMessage;
    public string PrivilegeUser;
    public bool InstantClient;
    public string InstantClientPath;
    public DateTime LastConnectionTime;
    public int OracleVersion;
    public string TableSpace;
    public string PlanTableName;

    public bool NewConnection;



    #region boolean_funcs and type conversion helpers

    /// <summary>
    /// Null strings concatenate as empty, so this is true only when every listed string field is
    /// null or empty. Boolean, enum, int and DateTime fields are not checked, nor are
    /// InstantClientPath, TableSpace and PlanTableName. For example, a profile with only
    /// OracleVersion = 12 and TableSpace set still counts as empty.
    /// </summary>
    public bool IsEmpty()
    {
      return string.IsNullOrEmpty(this.OraHome + LoginName + Pin + Host + DirectHost + ServiceName + SID +
        Port + LDAPDesc + LookupDisplay + ProfileString + CurrentSchema + ErrorMessage + PrivilegeUser);
    }

    /// <summary>
    /// Maps each of the three known modes to its upper-case name; any other value falls through the
    /// switch and returns an empty string.
    /// </summary>
    public static string ConnectModeToDisplayString(OraConnectMode aMode)
    {
      string result = string.Empty;
      switch (aMode)
      {
        case OraConnectMode.NORMAL:
          result = "NORMAL";
          break;
        case OraConnectMode.SYSDBA:
          result = "SYSDBA";
          break;
        case OraConnectMode.SYSOPER:
          result = "SYSOPER";
          break;
      }
      return result;
    }

    /// <summary>
    /// Compares against the enum member names produced by ToString, so "SYSDBA" gives "SYSDBA". The
    /// match is exact and case-sensitive, so "sysdba" or null returns an empty string.
    /// </summary>
    public static string ConnectModeStringToDisplayString(string aModeString)
    {
      string result = string.Empty;
      if (aModeString == OraConnectMode.NORMAL.ToString())
      {
        result = "NORMAL";
      }
      else if (aModeString == OraConnectMode.SYSDBA.ToString())
      {
        result = "SYSDBA";
      }
      else if (aModeString == OraConnectMode.SYSOPER.ToString())
      {
        result = "SYSOPER";
      }
      return result;
    }

    /// <summary>
    /// Inverse of ConnectModeToDisplayString. Unlike the license parsers below, it has no fallback:
    /// null, lower-case or unknown text reaches the default case and throws with the resource
    /// message.
    /// </summary>
    public static OraConnectMode ParseConnectMode(string aXMLValue)
    {
      // Every case either assigns the result or throws, so this initial value is never what gets
      // returned.
      OraConnectMode result = OraConnectMode.NORMAL;
      switch (aXMLValue)
      {
        case "NORMAL":
          result = OraConnectMode.NORMAL;
          break;
        case "SYSDBA":
          result = OraConnectMode.SYSDBA;
          break;
        case "SYSOPER":
          result = OraConnectMode.SYSOPER;
          break;
        default:
          throw new Exception(rsConnectionPoolCommon.Error_StringToOraConnectMode);
      }
      return result;
    }

    #endregion
  }

  /// <summary>
  /// Pairs a module name with its version text; neither value is validated or parsed.
  /// </summary>
  public struct ModuleVersionPair
  {
    public string Module;
    public string Version;

    public ModuleVersionPair(string aModule, string aVersion)
    {
      Module = aModule;
      Version = aVersion;
    }
  }

  /// <summary>
  /// Quantity, trial days and expiration are kept as raw strings, while the type fields can be
  /// turned into enums with the parse helpers below.
  /// </summary>
  public struct LicenseDetails
  {
    public string TrialBoxMsg;
    public string TrialBoxMsgType;
    public string KeyType;
    public string ProductName;
    public string LicenseNumber;
    public string Quantity;
    public string QuantityType;
    public string Options;
    public string RemainingTrial;
    public string ExpirationDate;
    public string ErrMsg;
    public bool IsQSAuth;
    public bool ShowTrialBox;
    public bool Expired;
    public bool Subscription;

    #region type conversion helpers
    /// <summary>
    /// Null or unrecognised text yields TrialWillExpireDays, the same value as an explicit
    /// "TrialWillExpireDays". Matching is exact and case-sensitive, so "trialexpired" also gives
    /// TrialWillExpireDays rather than TrialExpired.
    /// </summary>
    public static TrialMsgType ParseTrialMsgType(string aType)
    {
      TrialMsgType result = TrialMsgType.TrialWillExpireDays;
      if (aType != null)
      {
        switch (aType)
        {
          case "AlreadyExpired":
            result = TrialMsgType.AlreadyExpired;
            break;
          case "TERMExpired":
            result = TrialMsgType.TERMExpired;
            break;
          case "TERMWillExpire1Day":
            result = TrialMsgType.TERMWillExpire1Day;
            break;
          case "TERMWillExpireDays":
            result = TrialMsgType.TERMWillExpireDays;
            break;
          case "EnterpriseTERMExpired":
            result = TrialMsgType.EnterpriseTERMExpired;
            break;
          case "EnterpriseTERMWillExpire1Day":
            result = TrialMsgType.EnterpriseTERMWillExpire1Day;
            break;
          case "EnterpriseTERMWillExpireDays":
            result = TrialMsgType.EnterpriseTERMWillExpireDays;
            break;
          case "TrialExpired":
            result = TrialMsgType.TrialExpired;
            break;
          case "TrialWillExpireDays":
            result = TrialMsgType.TrialWillExpireDays;
            break;
          case "TrialWillExpire1Day":
            result = TrialMsgType.TrialWillExpire1Day;
            break;
        }
      }
      return result;
    }

    /// <summary>
    /// Unrecognised or null text yields Trial, not Unknown or Invalid; for example "Perpetual"
    /// parses as Trial. Only the six exact spellings below map to other values.
    /// </summary>
    public static LicenseKeyType ParseKeyType(string aType)
    {
      LicenseKeyType result = LicenseKeyType.Trial;
      if (aType != null)
      {
        switch (aType)
        {
          case "TERM":
            result = LicenseKeyType.TERM;
            break;
          case "Permanent":
            result = LicenseKeyType.Permanent;
            break;
          case "Trial":
            result = LicenseKeyType.Trial;
            break;
          case "Freeware":
            result = LicenseKeyType.Freeware;
            break;
          case "Unknown":
            result = LicenseKeyType.Unknown;
            break;
          case "Invalid":
            result = LicenseKeyType.Invalid;
            break;
        }
      }
      return result;
    }

    /// <summary>
    /// Accepted names are a unit (Seat, Server, CPUSocket, CPU, Instance, Core, ConcurrentUser),
    /// used alone or prefixed with Enterprise, Site, EnterpriseUnlimited or SiteUnlimited. Any
    /// other text, including a case difference such as "Sitecore", falls back to Seat.
    /// </summary>
    public static QtyType ParseQuantityType(string aType)
    {
      // Seat is both the default and the result for an explicit "Seat", so callers cannot tell a
      // missing type from a real Seat license.
      QtyType result = QtyType.Seat;
      if (aType != null)
      {
        switch (aType)
        {
          case "Seat":
            result = QtyType.Seat;
            break;
          case "Server":
            result = QtyType.Server;
            break;
          case "CPUSocket":
            result = QtyType.CPUSocket;
            break;
          case "CPU":
            result = QtyType.CPU;
            break;
          case "Instance":
            result = QtyType.Instance;
            break;
          case "Core":
            result = QtyType.Core;
            break;
          case "ConcurrentUser":
            result = QtyType.ConcurrentUser;
            break;
          case "EnterpriseSeat":
            result = QtyType.EnterpriseSeat;
            break;
          case "EnterpriseServer":
            result = QtyType.EnterpriseServer;
            break;
          case "EnterpriseCPUSocket":
            result = QtyType.EnterpriseCPUSocket;
            break;
          case "EnterpriseCPU":
            result = QtyType.EnterpriseCPU;
            break;
          case "EnterpriseInstance":
            result = QtyType.EnterpriseInstance;
            break;
          case "EnterpriseCore":
            result = QtyType.EnterpriseCore;
            break;
          case "EnterpriseConcurrentUser":
            result = QtyType.EnterpriseConcurrentUser;
            break;
          case "SiteSeat":
            result = QtyType.SiteSeat;
            break;
          case "SiteServer":
            result = QtyType.SiteServer;
            break;
          case "SiteCPUSocket":
            result = QtyType.SiteCPUSocket;
            break;
          case "SiteCPU":
            result = QtyType.SiteCPU;
            break;
          case "SiteInstance":
            result = QtyType.SiteInstance;
            break;
          case "SiteCore":
            result = QtyType.SiteCore;
            break;
          case "SiteConcurrentUser":
            result = QtyType.SiteConcurrentUser;
            break;
          case "EnterpriseUnlimitedSeat":
            result = QtyType.EnterpriseUnlimitedSeat;
            break;
          case "EnterpriseUnlimitedServer":
            result = QtyType.EnterpriseUnlimitedServer;
            break;
          case "EnterpriseUnlimitedCPUSocket":
            result = QtyType.EnterpriseUnlimitedCPUSocket;
            break;
          case "EnterpriseUnlimitedCPU":
            result = QtyType.EnterpriseUnlimitedCPU;
            break;
          case "EnterpriseUnlimitedInstance":
            result = QtyType.EnterpriseUnlimitedInstance;
            break;
          case "EnterpriseUnlimitedCore":
            result = QtyType.EnterpriseUnlimitedCore;
            break;
          case "EnterpriseUnlimitedConcurrentUser":
            result = QtyType.EnterpriseUnlimitedConcurrentUser;
            break;
          case "SiteUnlimitedSeat":
            result = QtyType.SiteUnlimitedSeat;
            break;
          case "SiteUnlimitedServer":
            result = QtyType.SiteUnlimitedServer;
            break;
          case "SiteUnlimitedCPUSocket":
            result = QtyType.SiteUnlimitedCPUSocket;
            break;
          case "SiteUnlimitedCPU":
            result = QtyType.SiteUnlimitedCPU;
            break;
          case "SiteUnlimitedInstance":
            result = QtyType.SiteUnlimitedInstance;
            break;
          case "SiteUnlimitedCore":
            result = QtyType.SiteUnlimitedCore;
            break;
          case "SiteUnlimitedConcurrentUser":
            result = QtyType.SiteUnlimitedConcurrentUser;
            break;
        }
      }
      return result;
    }
    #endregion
  }
}
