/*
 * Holds a list entry's label, value and optional record count, and owns a check box created on
 * first use.
 */
using System.Web.UI.WebControls;

namespace Welnetix.Web.UI
{
	public class OmniSearchWebListItem
	{
		private CheckBox _checkBox = null;
		private bool _selected = false;
		private string _value = null;
		private string _label = null;
		private long _count = 0;
		private bool _countSpecified = false;

		public CheckBox CheckBox
		{
			get
			{
				if (_checkBox == null)
				{
					_checkBox = new CheckBox();
				}
				return _checkBox;
			}
		}
		public bool Selected
		{
			get { return _selected; }
			// Setting Selected also creates the check box if needed and sets its Checked; reading
			// returns the stored flag, not the box's current state.
			set { CheckBox.Checked = _selected = value; }
		}
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}
		public long Count
		{
			get { return _count; }
			set { _count = value; }
		}
		public bool CountSpecified
		{
			get { return _countSpecified; }
			set { _countSpecified = value; }
		}
		public OmniSearchWebListItem(string label, string value)
		{
			_label = label;
			_value = value;
		}
		public OmniSearchWebListItem(string label, long count, string value)
		{
			_label = label;
			_count = count;
			// Only this constructor marks the count as given, so a zero count here differs from no
			// count.
			_countSpecified = true;
			_value = value;
		}
	}
}
