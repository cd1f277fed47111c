/*
 * Holds one Boolean per privilege or object that outline handling checks; ConnectionPrivilege
 * stores it in PrivOutline, and being a struct, copies are independent and flags default to false.
 */
using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    public struct OutlinePriv
    {
        public Boolean AlterSystem;
        public Boolean CreateAnyOutline;
        public Boolean DropAnyOutline;
        public Boolean AlterAnyOutline;
        public Boolean OutlnPkg;
        public Boolean SelectOlHints;
        public Boolean UpdateOlHints;
        public Boolean DeleteOlHints;
        public Boolean SelectOlNodes;
        public Boolean UpdateOlNodes;
        public Boolean DeleteOlNodes;
        public Boolean SelectOl;
        public Boolean UpdateOl;
        public Boolean DeleteOl;
    }
}
