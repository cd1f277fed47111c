using System.Diagnostics;

namespace ZenmeMex.Common.Business.CollectUserStatistics
{
	public enum TDatabaseType
	{
		Oracle
	}

	/// <summary>
	/// Usage statistics. No statistics server can be reached, so each event goes to the debug log.
	/// </summary>
	public class UserStatisticsCollector
	{
		private static readonly UserStatisticsCollector FInstance = new UserStatisticsCollector();

		public static UserStatisticsCollector Instance
		{
			get { return FInstance; }
		}

		public void SendTargetSystemProfileEvent(TDatabaseType aDatabaseType, string aVersion)
		{
			Trace.WriteLine(string.Format("Target system: {0} {1}", aDatabaseType, aVersion), "UserStatistics");
		}
	}
}
