/*
 * Declares part of a mutable value type made only of public fields, four of type PrivAccess and
 * fifteen booleans, with no methods in this part.
 */
namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    public partial struct UIAPriv
    {
        public PrivAccess RecommendIndex;

        public PrivAccess AWR;

        /// <summary>
        /// Like every bool field here, this stays false in a default struct until it is assigned.
        /// </summary>
        public bool AWRDBAHistSnapshot;

        public bool AWRDBAHistSQLText;

        public bool AWRDBAHistSQLStat;

        public bool AWRDBAHistWRControl;

        public bool AWRDBAHistSQLSummary;

        public PrivAccess FoglightPA;

        public bool PASCAction;

        public bool PASCClientInfo;

        public bool PASCModule;

        public bool PASCSQLStatFact;

        public bool PASCSQLSyntax;

        public bool PACtrlPyramidLevels;

        public bool PADBUser;

        public bool PAInstance;

        public bool PAProgram;

        public bool PATime;

        public PrivAccess SGA;
    }
}
