/*
 * Holds the search-type option values with their defaults. Each default is overridden from a
 * searchTypeOptions only where that value is marked as specified or, for the list name, is
 * non-empty. Copy and Same copy and compare all five fields.
 */
namespace Welnetix.OmniSearch.Configuration
{
    public class searchTypeOptionsValues
    {
        public bool PowerSearch = true;
        public string PowerSearchList = "DEFAULT";
        public bool AutoComplete = true;
        public bool AutoCompleteCount = true;
        public bool RollUp = true;

        public searchTypeOptionsValues() { }

        /// <summary>
        /// options must not be null. A null or empty powerSearchList keeps the DEFAULT name.
        /// </summary>
        public searchTypeOptionsValues(searchTypeOptions options)
        {
            if (options.powerSearchSpecified == true)
            {
                PowerSearch = options.powerSearch;
            }
            if(!string.IsNullOrEmpty(options.powerSearchList) == true)
            {
                PowerSearchList = options.powerSearchList;
            }
            if (options.autoCompleteSpecified == true)
            {
                AutoComplete = options.autoComplete;
            }
            if (options.autoCompleteCountSpecified == true)
            {
                AutoCompleteCount = options.autoCompleteCount;
            }
            if (options.rollUpSpecified == true)
            {
                RollUp = options.rollUp;
            }
        }

        public void Copy(searchTypeOptionsValues source)
        {
            PowerSearch = source.PowerSearch;
            PowerSearchList = source.PowerSearchList;
            AutoComplete = source.AutoComplete;
            AutoCompleteCount = source.AutoCompleteCount;
            RollUp = source.RollUp;
        }

        /// <summary>
        /// Strings are compared with ==, which is ordinal and case-sensitive, so list names that
        /// differ only in case count as different.
        /// </summary>
        public bool Same(searchTypeOptionsValues source)
        {
            return (source.PowerSearch == PowerSearch && source.PowerSearchList == PowerSearchList &&
                source.AutoComplete == AutoComplete && source.AutoCompleteCount == AutoCompleteCount &&
                source.RollUp == RollUp);
        }
    }
}
