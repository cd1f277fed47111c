namespace ZenmeMex.Preferences
{
	public class TParaBase
	{
		/// <summary>
		/// Parameter keys; the name is what travels to the connection pool.
		/// </summary>
		public enum ParameterKey
		{
			PlanTableName,
			AskToCreatePlanTable,
			ConnectionTimeout
		}
	}
}
