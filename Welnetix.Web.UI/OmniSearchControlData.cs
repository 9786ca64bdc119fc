/*
 * Holds a criteria column name and a flag marking those criteria as numeric, in a serializable
 * class with plain get/set properties.
 */
namespace Welnetix.Web.UI
{
    using System;
    using System.Xml.Serialization;

	/// <remarks/>
	[System.SerializableAttribute()]
	public class OmniSearchControlData {
		
		protected string _criteriaColumn;
		/// <summary>
		/// Defaults to false, so criteria count as non-numeric until set.
		/// </summary>
		protected bool _numericCriteria;
		
		public string CriteriaColumn {get{return _criteriaColumn;} set{_criteriaColumn=value;}}
		public bool NumericCriteria {get{return _numericCriteria;} set{_numericCriteria=value;}}
	}

}
