using System;
using System.Data.Odbc;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class radiusSearchType : OmniSearchBaseControl {
        
        private string _latitudeEntry;
        private string _longitudeEntry;
        private string _distanceEntry;
        protected string _currentCriteria;
        private enum ObjectState { EMPTY_OBJECT, NEW_OBJECT, EXISTING_OBJECT, EVENT_TRIGGERED };

        [System.NonSerializedAttribute()]
        private System.Web.UI.WebControls.TextBox _latitudeTextBox;
        [System.NonSerializedAttribute()]
        private System.Web.UI.WebControls.TextBox _longitudeTextBox;
        [System.NonSerializedAttribute()]
        private System.Web.UI.WebControls.TextBox _distanceTextBox;

        private ObjectState _state;

        private string tblNameField;
        private promptType latitudeField;
        private promptType longitudeField;
        private promptType distanceField;
        private ICDATAType distanceFunctionField;

        public string Latitude { get { return _latitudeEntry; } set { _latitudeEntry = value; } }
        public string Longitude { get { return _longitudeEntry; } set { _longitudeEntry = value; } }
        public string Distance { get { return _distanceEntry; } set { _distanceEntry = value; } }

        private bool CompleteInput {
            get {
                bool complete = true;
                if (this.latitude != null && string.IsNullOrEmpty(_latitudeEntry)) complete = false;
                else if (this.longitude != null && string.IsNullOrEmpty(_longitudeEntry)) complete = false;
                else if (this.distance != null && string.IsNullOrEmpty(_distanceEntry)) complete = false;
                return complete;
            }
        }

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            // Set the object state in order to decide how to build the criteria
            if (this._state == ObjectState.EMPTY_OBJECT) this._state = ObjectState.NEW_OBJECT;
            else this._state = ObjectState.EXISTING_OBJECT;

            // Generate a unique ID for the control
            string uniqueID = GetUniqueID(compositeData);

            HtmlTable table = new HtmlTable();

            if (latitude != null) this._latitudeTextBox = latitude.CreateTextBox(compositeData, uniqueID + "la", _latitudeEntry, OnLatitudeChanged, table);
            if (longitude != null) this._longitudeTextBox = longitude.CreateTextBox(compositeData, uniqueID + "lo", _longitudeEntry, OnLongitudeChanged, table);
            if (distance != null) this._distanceTextBox = distance.CreateTextBox(compositeData, uniqueID + "di", _distanceEntry, OnDistanceChanged, table);

            return table;
        }

        public override string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
        {
            if (this._state == ObjectState.NEW_OBJECT || (this._state == ObjectState.EVENT_TRIGGERED && !this.CompleteInput)) return base.GetCriteria(compositeData, caller);
            if (!this.CompleteInput) throw new Exception("Radius Search cannot be performed. Missing input.");

            string criteria = this.distanceFunction.Text;
            criteria = criteria.Replace(OmniSearchData.TOKEN_LATITUDE, string.Format("'{0}'", string.IsNullOrEmpty(_latitudeEntry) ? "" : _latitudeEntry.Replace("'", "''")));
            criteria = criteria.Replace(OmniSearchData.TOKEN_LONGITUDE, string.Format("'{0}'", string.IsNullOrEmpty(_longitudeEntry) ? "" : _longitudeEntry.Replace("'", "''")));
            criteria = criteria.Replace(OmniSearchData.TOKEN_DISTANCE, this.distance == null || string.IsNullOrEmpty(_distanceEntry) ? "0" : CheckNumber(_distanceEntry));

            return criteria;
        }

        private static string CheckNumber(string value)
        {
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) throw new Exception("Radius Search cannot be performed. Invalid distance.");
            return value;
        }

        protected long _count = -1;

        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
        {
            string criteria = compositeData.GetCriteria(null);
            if (criteria != this._currentCriteria) {
                this._currentCriteria = criteria;

                if (criteria == null) return this._count = base.GetRowCount(compositeData, control);

                else {
                    this._count = -1;
                    string sql = string.Format("select count(*) from {0} where {1}", tblName, criteria);
                    using (OdbcDataReader reader = compositeData.ExecuteReader(sql, control.connectionID)) {
                        if (reader.Read()) this._count = long.Parse(reader.GetValue(0).ToString());
                        reader.Close();
                    }
                }
            }
            return this._count;
        }

        public override bool HasUserInput(OmniSearchData compositeData)
        {
            return !(
                    (this.latitude == null || string.IsNullOrEmpty(this._latitudeEntry)) &&
                    (this.longitude == null || string.IsNullOrEmpty(this. _longitudeEntry)) &&
                    (this.distance == null || string.IsNullOrEmpty(this._distanceEntry))
                );
        }

        public override void ResetSearch()
        {
            base.ResetSearch();
            if (this.latitude != null) this._latitudeEntry = null;
            if (this._latitudeTextBox != null) this._latitudeTextBox.Text = null;
            if (this.longitude != null) this._longitudeEntry = null;
            if (this._longitudeTextBox != null) this._longitudeTextBox.Text = null;
            if (this.distance != null) this._distanceEntry = null;
            if (this._distanceTextBox != null) this._distanceTextBox.Text = null;
        }

        private void OnLatitudeChanged(object sender, OmniSearchEventArgs e)
        {
            this._latitudeEntry = SaveInput(sender, e);

            if (this.CompleteInput) e.CountChanged = true;

        }

        private void OnLongitudeChanged(object sender, OmniSearchEventArgs e)
        {
            this._longitudeEntry = SaveInput(sender, e);
            if (this.CompleteInput) e.CountChanged = true;
        
        }

        private void OnDistanceChanged(object sender, OmniSearchEventArgs e)
        {
            this._distanceEntry = SaveInput(sender, e);
            if (this.CompleteInput) e.CountChanged = true;
        }

        private string SaveInput(object sender, OmniSearchEventArgs e)
        {
            System.Web.UI.WebControls.TextBox textBox = sender as System.Web.UI.WebControls.TextBox;
            if (textBox == null) throw new Exception("Invalid object: " + sender);

            this._state = ObjectState.EVENT_TRIGGERED;

            return textBox.Text;
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }

        public promptType latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }

        public promptType longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }

        public promptType distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }

        public ICDATAType distanceFunction {
            get {
                return this.distanceFunctionField;
            }
            set {
                this.distanceFunctionField = value;
            }
        }
    }
}
