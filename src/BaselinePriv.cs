/*
 * Holds one Boolean per privilege or object that baseline features need; ConnectionPrivilege
 * carries it as PrivBaseline, and every flag defaults to false until assigned.
 */
using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    public struct BaselinePriv
    {
        public Boolean VSQLArea;
        public Boolean VSQL;
        public Boolean AdminSQLManObj;
        public Boolean AlterSystem;
        public Boolean DBAPlanBaseline;
        public Boolean ManagementConfig;
        public Boolean DBADataFiles;
        public Boolean DBMSXPLAN;
        public Boolean DBMSSPM;
        public Boolean CreateTable;
        public Boolean OptUseSQLPlanBLs;
        public Boolean VSysParam;
        public Boolean VSysSqlTextWithNewLines;
        public Boolean DBMSSql;
    }
}
