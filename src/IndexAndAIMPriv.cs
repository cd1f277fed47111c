using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    /// Permissions required by Index Recommender functionality.
    /// </summary>
    public struct IndexPriv
    {
        /// <summary>
        /// Every flag defaults to false when the struct is default-constructed, so an unchecked
        /// privilege reads as missing.
        /// </summary>
        public bool AlterSession;
    }

    /// <summary>
    /// Permissions required by Object Manipulator module.
    /// </summary>
    public partial struct UIAPriv
    {
    }

    /// <summary>
    /// Permissions required by Advisors for Inspector module.
    /// </summary>
    public struct AIMPriv
    {
        /// <summary>
        /// Each flag holds the result of one access check; all stay false until a check sets them.
        /// </summary>
        public bool ProductComponentVersion;
        public bool Parameter;
        public bool NLSDatabase;
        public bool NLSInstance;
        public bool NLSSession;
        public bool SGAInfo;
        public bool Database;
        public bool Instance;
        public bool StatLevel;
        public bool Option;
    }
}
