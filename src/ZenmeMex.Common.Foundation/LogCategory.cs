/*
 * Categories whose names label the trace messages that the log classes write.
 */
namespace ZenmeMex.Common.Foundation
{
	public enum LogCategory
	{
		Connection,
		ConnectionControl
	}
}
