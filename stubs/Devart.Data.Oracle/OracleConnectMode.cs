// Stands in for the Devart Oracle client (Devart.Data.Oracle): the session modes a connection can open with.
namespace Devart.Data.Oracle
{
	public enum OracleConnectMode
	{
		Normal,
		SysDba,
		SysOper
	}
}
