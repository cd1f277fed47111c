namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    /// Groups the permissions required by all the modules.
    /// </summary>
    public struct ConnectionPrivilege
    {
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.InspectorPriv"/>
        /// </summary>
        public InspectorPriv  PrivInsp;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.ExecutionPriv"/>
        /// </summary>
        public ExecutionPriv  PrivExec;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.RunTimePriv"/>
        /// </summary>
        public RunTimePriv    PrivRunTime;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.TraceSetupPriv"/>
        /// </summary>
        public TraceSetupPriv PrivTraceSetup;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.IndexPriv"/>
        /// </summary>
        public IndexPriv      PrivIndex;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.AllModulesPriv"/>
        /// </summary>
        public AllModulesPriv PrivAllModules;
        /// <summary>
        /// This holds only value-type members, so assigning or passing it copies every nested
        /// privilege set rather than sharing one.
        /// </summary>
        public OutlinePriv    PrivOutline;
        /// <summary>
        /// Default construction leaves every nested flag false, so a caller has to fill each group
        /// before using it to gate a module.
        /// </summary>
        public BaselinePriv   PrivBaseline;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.UIAPriv"/>
        /// </summary>
        public UIAPriv        PrivUIA;
        /// <summary>
        /// Privilege details of <see cref="ZenmeMex.Oracle.ConnectionPoolWrapper.AIMPriv"/>
        /// </summary>
        public AIMPriv        PrivAIM;
        /// <summary>
        /// A new module's privilege struct has to be added as a field here for it to travel with
        /// the other groups.
        /// </summary>
        public SQLTranslationPriv  PrivSQLTranslation;
    }
}
