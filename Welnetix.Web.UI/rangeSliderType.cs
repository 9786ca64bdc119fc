using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Serialization;
using System.Web.UI;

namespace Welnetix.Web.UI
{
	[Serializable]
	[XmlType(Namespace="OmniSearch")]
	[DesignerCategory("code")]
	[DebuggerStepThrough()]
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class rangeSliderType : OmniSearchSlider
	{
		#region Declaration
		private RangeSliderEntry _entry;
		private controlSQLType displaySQLField;
		private controlSQLType countSQLField;
		#endregion Declaration

		#region Properties
		public RangeSliderEntry Selection
		{
			get { return _entry; }
			set { _entry = value; }
		}
		#endregion Properties

		#region Methods
		public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			this.CreateSlider(compositeData, control, this.displaySQL, true);

			if (_entry == null)
			{
				_entry = new RangeSliderEntry();
				_entry.Start = _content.Start;
				_entry.Stop = _content.Stop;
				_entry.StartPosition = _content.StartPosition;
				_entry.StopPosition = _content.StopPosition;
			}
			else
			{
				_content.Start = _entry.Start;
				_content.Stop = _entry.Stop;
				_content.StartPosition = _entry.StartPosition;
				_content.StopPosition = _entry.StopPosition;
			}

			return this.IncludeHelp(compositeData, control, _content);
		}
		
		public override string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
		{
			if (_entry == null || caller == this)
			{
				return null;
			}
			else if (_entry.StartPosition == null || _entry.StopPosition == null)
			{
				return null;
			}

			string start = FormatCriteriaValue(_entry.StartPosition, NumericCriteria);
			string stop = FormatCriteriaValue(_entry.StopPosition, NumericCriteria);

			if (start == null || stop == null)
			{
				return null;
			}

			return string.Format("{0} between {1} and {2}", CriteriaColumn, start, stop);
		}

		private static string FormatCriteriaValue(object value, bool numeric)
		{
			string text = value.ToString();

			if (numeric)
			{
				decimal number;
				if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					return text;
				// A value in the current culture's format (e.g. "12,5") is written in the invariant one.
				return decimal.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ? number.ToString(CultureInfo.InvariantCulture) : null;
			}

			return "'" + text.Replace("'", "''") + "'";
		}

		public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
		{
			if (_entry != null)
			{
				return CalculateCount(compositeData, control, displaySQL, countSQL);
			}

			return -1;
		}

		public override void ResetSearch()
		{
			base.ResetSearch();
			_entry = null;
		}

		protected override void OnSliderChanged(object sender, OmniSearchEventArgs e)
		{
			_entry.Start = _content.Start;
			_entry.Stop = _content.Stop;
			_entry.StartPosition = _content.StartPosition;
			_entry.StopPosition = _content.StopPosition;

			_currentCriteria = e.CompositeData.GetCriteria(this);
			e.CountChanged = true;
		}
		#endregion Methods

		#region Properties
		public controlSQLType displaySQL {
			get {
				return this.displaySQLField;
			}
			set {
				this.displaySQLField = value;
			}
		}

		public controlSQLType countSQL {
			get {
				return this.countSQLField;
			}
			set {
				this.countSQLField = value;
			}
		}
		#endregion Properties
	}
}
