/*
 * Memoizes results of connection manager calls, keyed by the profile string. One cache holds the
 * reversed form of each profile, and a second records profiles once they are confirmed. The
 * CheckConnection and IsConnected calls add to the confirmed set when the manager answers DONE,
 * and IsConnected reads that set before calling out. Null or empty profiles return early
 * everywhere without touching either cache.
 */
namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
   using ZenmeMex.Common.Business;
   using System.Collections.Concurrent;

   /// <summary>
   /// Static helpers that wrap TConnectionManager calls and keep two process-wide caches: reversed
   /// connection strings and profiles already seen as connected. The caches are concurrent
   /// dictionaries, so callers on several threads can share them.
   /// </summary>
   public static class TConnUtil
   {
      /// <summary>
      /// On first sight of a profile, the manager's result is stored; later calls return the stored
      /// value. Entries are never removed, and null or empty input returns an empty string without
      /// caching.
      /// </summary>
      public static string ReverseConnectionString(string aConnectionProfile)
      {
         if (string.IsNullOrEmpty(aConnectionProfile)) { return string.Empty; }

         if (!ReversedConnectionProfile.ContainsKey(aConnectionProfile))
         {
            ReversedConnectionProfile[aConnectionProfile] = TConnectionManager.ReverseConnectionString(aConnectionProfile);
         }

         return ReversedConnectionProfile[aConnectionProfile];
      }

      /// <summary>
      /// DONE from IsConnectionProfileValid means valid; any other value is treated as invalid. A
      /// valid profile is also remembered as connected.
      /// </summary>
      public static bool CheckConnection(string aConnectionProfile)
      {
         if (string.IsNullOrEmpty(aConnectionProfile)) { return false; }

         // The profile is passed as a one-element array with ProductModule_None as the caller.
         var isValid = TConnectionManager.IsConnectionProfileValid(new[] { aConnectionProfile }, TBaseCommon.ProductModule.ProductModule_None) == TConnectionManager.DONE;
         if (isValid)
         {
            Connected(aConnectionProfile);
         }

         return isValid;
      }
      /// <summary>
      /// Same as the overload above, except that the caller module is passed through instead of
      /// ProductModule_None.
      /// </summary>
      public static bool CheckConnection(string aConnectionProfile, TBaseCommon.ProductModule aCaller)
      {
         if (string.IsNullOrEmpty(aConnectionProfile)) { return false; }

         var isValid = TConnectionManager.IsConnectionProfileValid(new[] { aConnectionProfile }, aCaller) == TConnectionManager.DONE;
         if (isValid)
         {
            Connected(aConnectionProfile);
         }

         return isValid;
      }
      /// <summary>
      /// Both profiles go to the manager in one call. Both are recorded only when that single
      /// result is DONE, and if either profile is empty the method returns false without calling
      /// out.
      /// </summary>
      public static bool CheckConnection(string aConnectionProfile1, string aConnectionProfile2)
      {
         if (string.IsNullOrEmpty(aConnectionProfile1) || string.IsNullOrEmpty(aConnectionProfile2))
         {
            return false;
         }

         var isValid = TConnectionManager.IsConnectionProfileValid(new[] { aConnectionProfile1, aConnectionProfile2 }, TBaseCommon.ProductModule.ProductModule_None) == TConnectionManager.DONE;
         if (isValid)
         {
            Connected(aConnectionProfile1);
            Connected(aConnectionProfile2);
         }

         return isValid;
      }

      public static bool IsConnected(string aConnectionProfile)
      {
         if (string.IsNullOrEmpty(aConnectionProfile)) { return false; }

         // Once a profile has been recorded, the method returns true without asking the manager
         // again, because nothing in this class removes entries.
         if (IsConnectedAlready(aConnectionProfile))
         {
            return true;
         }

         var isConnected = TConnectionManager.IsConnected(new [] { aConnectionProfile }) == TConnectionManager.DONE;
         if (isConnected)
         {
            Connected(aConnectionProfile);
         }

         return isConnected;
      }
      public static bool IsConnectedAlready(string aConnectionProfile)
      {
         if (string.IsNullOrEmpty(aConnectionProfile)) { return false; }

         return ConnectedAlready.ContainsKey(aConnectionProfile);
      }
      /// <summary>
      /// The dictionary serves as a set: key and value are the same string, and repeated calls
      /// simply overwrite the entry.
      /// </summary>
      public static void Connected(string aConnectionProfile)
      {
         if (string.IsNullOrEmpty(aConnectionProfile)) { return; }

         ConnectedAlready[aConnectionProfile] = aConnectionProfile;
      }

      /// <summary>
      /// Private and static, so only this class changes either cache, and both last for the life of
      /// the process.
      /// </summary>
      static private ConcurrentDictionary<string, string> ConnectedAlready = new ConcurrentDictionary<string, string>();

      static private ConcurrentDictionary<string, string> ReversedConnectionProfile = new ConcurrentDictionary<string, string>();
   }
}
