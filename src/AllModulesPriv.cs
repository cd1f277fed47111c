using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    /// Permissions required by all modules
    /// </summary>
    public struct AllModulesPriv
    {
        /// <summary>
        /// SELECT ANY DICTIONARY system privilege as equal to the O7_DICTIONARY_ACCESSIBILITY parameter set to true
        /// </summary>
        public bool O7DictionaryAccessibility;
        /// <summary>
        /// These flags default to false and Version and SubVersion to zero until a check fills them
        /// in.
        /// </summary>
        public bool SelectAnyTable;
        public bool SelectAnyDictionary;
        public bool SelectAnyCatalogRole;
        public bool DbaUsers;
        /// <summary>
        /// Zero here means the database version has not been read, not a real version.
        /// </summary>
        public Int32 Version;
        public Int32 SubVersion;
    }
}
