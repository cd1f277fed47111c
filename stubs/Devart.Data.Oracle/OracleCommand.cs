// Stands in for the Devart Oracle client (Devart.Data.Oracle): a statement run on an open session. Without a server
// there is nothing to run it on; it only requires the session to be open.
using System;
using System.Data;

namespace Devart.Data.Oracle
{
	public class OracleCommand : IDisposable
	{
		public OracleCommand(string aCommandText, OracleConnection aConnection)
		{
			CommandText = aCommandText;
			Connection = aConnection;
		}

		public string CommandText { get; set; }

		public OracleConnection Connection { get; set; }

		/// <summary>
		/// Returns 0 rows affected; throws InvalidOperationException without an open connection or without a statement.
		/// </summary>
		public int ExecuteNonQuery()
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is not open.");
			}
			if (string.IsNullOrWhiteSpace(CommandText))
			{
				throw new InvalidOperationException("The command text is empty.");
			}
			return 0;
		}

		public void Dispose()
		{
		}
	}
}
