/*
 * Holds two strings, a criteria and a text value, in a plain serializable object whose get/set
 * properties pass values through their fields without any checks, so null or empty strings are
 * kept as given.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// Both fields stay null until set, since the class has only the implicit parameterless
    /// constructor.
    /// </summary>
    [Serializable()]
    public class PowerSearchEntry
    {
        private string _criteria;
        public string Criteria
        {
            get
            {
                return _criteria;
            }
            set
            {
                _criteria = value;
            }
        }


        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
    }

}
