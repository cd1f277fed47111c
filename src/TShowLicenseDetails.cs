using System;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper
{
    /// <summary>
    ///  Two properties for displaying license details uppon user request 
    /// </summary>
    public class TShowLicenseDetails
    {
        /// <summary>
        /// Both fields start as empty strings from the parameterless constructor, so a
        /// default-built instance never returns null.
        /// </summary>
        private String FName;
        private String FValue;
        /// <summary>
        ///  Private member for license name
        /// </summary>
        public String Name
        {
            get { return FName; }
            set { FName = value; }
        }
        /// <summary>
        ///  Private member for license value
        /// </summary>
        public String Value
        {
            get { return FValue; }
            set { FValue = value; }
        }

        /// <summary>
        ///  Empty constructor for Setup Collection page serialization
        /// </summary>
        public TShowLicenseDetails()
        {
            Name  = string.Empty;
            Value = string.Empty;
        }

        /// <summary>
        ///  Constructor for data filling 
        /// </summary>
        public TShowLicenseDetails(String aName, String aValue) : this()
        {
            // The chained call to the empty constructor runs first, so a null argument here
            // overwrites the empty-string defaults with null.
            Name  = aName;
            Value = aValue;
        }

        /// <summary>
        ///  Copy data from parameter 1 to parameter 2
        /// </summary>
        public static void Copy(TShowLicenseDetails from, TShowLicenseDetails to)
        {
            // Copies references only; a null source or target throws before any field is assigned.
            to.Name  = from.Name;
            to.Value = from.Value;
        }

        /// <summary>
        ///  Return a copy of itself
        /// </summary>
        public TShowLicenseDetails Clone()
        {
            // Goes through Copy so a field added there is picked up by Clone as well.
            TShowLicenseDetails lLicDetails = new TShowLicenseDetails();
            Copy(this, lLicDetails);
            return (lLicDetails);
        }
    }
}
