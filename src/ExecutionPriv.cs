/*
 * Records one Boolean per privilege the Execution Plan Advisor needs; ConnectionPrivilege carries
 * it as PrivExec, and a default instance reports every flag false.
 */
using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    /// Permissions required by Execution Plan Advisor.
    /// </summary>
    public struct ExecutionPriv
    {
        public Boolean DBMSSql;
                   
        public Boolean SqlArea;
        public Boolean SqlPlanStatisticsAll;
        public Boolean ViewSession;
        public Boolean AlterSession;
        public Boolean ViewBindCapture;
    }
}
