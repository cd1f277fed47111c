using Devart.Data.Oracle;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    ///  Structure accepted as a parameter for Apply License
    /// </summary>
    public struct InfoForApplyLicense
    {
        /// <summary>
        /// Key and SiteMessage are null in a default-constructed value.
        /// </summary>
        public string          Key;
        public string          SiteMessage;
        /// <summary>
        /// Defaults to false when the struct is default-constructed.
        /// </summary>
        public bool            UserInput;
    }
}
