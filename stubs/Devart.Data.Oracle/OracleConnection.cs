// Stands in for the Devart Oracle client (Devart.Data.Oracle): a session to an Oracle server. No server can run here, so
// Open checks the login against the databases of the connection-pool stand-in's world file (see OracleWorld).
using System;
using System.Data;

namespace Devart.Data.Oracle
{
	public class OracleConnection : IDisposable
	{
		private ConnectionState FState = ConnectionState.Closed;

		public OracleConnection()
		{
			ConnectMode = OracleConnectMode.Normal;
		}

		public bool Unicode { get; set; }

		/// <summary>
		/// An empty user id means OS authentication (the database's user EXTERNAL).
		/// </summary>
		public string UserId { get; set; }

		public string Password { get; set; }

		/// <summary>
		/// A TNS alias of the current Oracle home's tnsnames.ora, host:port/service, host:port:sid or a database name.
		/// </summary>
		public string Server { get; set; }

		public OracleConnectMode ConnectMode { get; set; }

		public ConnectionState State
		{
			get { return FState; }
		}

		/// <summary>
		/// Throws OracleException: ORA-12154 for an unknown database, ORA-01017 for a wrong user or password,
		/// ORA-01031 for SYSDBA/SYSOPER without that grant.
		/// </summary>
		public void Open()
		{
			if (FState == ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is already open.");
			}
			OracleWorld world = OracleWorld.Load();
			OracleException error = world.Logon(Server, world.CurrentHomeFolder(), UserId, Password, ConnectMode).Error;
			if (error != null)
			{
				throw error;
			}
			FState = ConnectionState.Open;
		}

		public void Close()
		{
			FState = ConnectionState.Closed;
		}

		public void Dispose()
		{
			Close();
		}
	}
}
