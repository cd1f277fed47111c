using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    /// Permissions required by SQL Trace Profiler module. 
    /// </summary>
    public struct TraceSetupPriv
    {
        /// <summary>
        /// All flags start false; each records one access check for trace setup.
        /// </summary>
        public Boolean AlterSession;        
        public Boolean ViewSession;
        public Boolean ViewProcess;
    }

    /// <summary>
    /// Permissions required by Inspector module.
    /// </summary>
    public struct InspectorPriv
    {
        /// <summary>
        /// Inspector flags default to false until the matching check sets them.
        /// </summary>
        public Boolean SqlArea;
        public Boolean SqlText;
        public Boolean SqlTextWithNewLines;
        public Boolean OpenCursor;
        public Boolean AlterSystem;
        public Boolean SqlPlan;
        public Boolean ViewSession;           
    }

    /// <summary>
    /// Permissions required by Runtime Statistics functionality.
    /// </summary>
    public struct RunTimePriv
    {
        /// <summary>
        /// Runtime statistics flags default to false until checked.
        /// </summary>
        public Boolean Parameter;
        public Boolean MyStat;
        public Boolean StatName;
    }
}
