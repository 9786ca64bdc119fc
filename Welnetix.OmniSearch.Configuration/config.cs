namespace Welnetix.OmniSearch.Configuration {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="OmniSearch", IsNullable=false)]
    public class config {
        
        private string configIDField;
        
        private globalType globalField;
        
        private connectionsType connectionsField;
        
        private displaysTypeDisplay[] displaysField;
        
        private panelsTypePanel[] panelsField;
        
        private controlsTypeControl[] controlsField;
        
        public string configID {
            get {
                return this.configIDField;
            }
            set {
                this.configIDField = value;
            }
        }
        
        public globalType global {
            get {
                return this.globalField;
            }
            set {
                this.globalField = value;
            }
        }
        
        public connectionsType connections {
            get {
                return this.connectionsField;
            }
            set {
                this.connectionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("display", IsNullable=false)]
        public displaysTypeDisplay[] displays {
            get {
                return this.displaysField;
            }
            set {
                this.displaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("panel", IsNullable=false)]
        public panelsTypePanel[] panels {
            get {
                return this.panelsField;
            }
            set {
                this.panelsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("control", IsNullable=false)]
        public controlsTypeControl[] controls {
            get {
                return this.controlsField;
            }
            set {
                this.controlsField = value;
            }
        }
        
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] XAttributes;

        private System.Xml.Serialization.XmlSerializer _ctlSerializer;

        public globalType Global { get { return global ?? (global = new globalType()); } }

        public connectionsType ConnectionInfo { get { return connections ?? (connections = new connectionsType()); } }

        public connectionsTypeConnection[] Connections
        {
            get
            {
                return ConnectionInfo.connection ??
                    (ConnectionInfo.connection = new connectionsTypeConnection[] { });
            }
        }

        public displaysTypeDisplay[] Displays {
            get {
                return displays ?? (displays = new displaysTypeDisplay[] { });
            }
        }

        public panelsTypePanel[] Panels {
            get {
                return panels ?? (panels = new panelsTypePanel[] { });
            }
        }

        public controlsTypeControl[] Controls {
            get {
                return controls ?? (controls = new controlsTypeControl[] { });
            }
        }

        public static config Read(string filename) {
            config retVal = null;

            try {
                using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read)) {
                    System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                    settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, settings)) {
                        retVal = (config)CreateSerializer().Deserialize(reader);
                    }
                    fs.Close();
                }
            }
            catch (Exception e) {
                throw new Exception(string.Format("Unable to read {0}\n{1}", filename, e.Message), e);
            }

            return retVal;
        }

        public static config Read(System.Xml.XmlDocument doc) {
            config retVal = null;

            using (System.Xml.XmlNodeReader reader = new System.Xml.XmlNodeReader(doc.DocumentElement)) {
                retVal = (config)CreateSerializer().Deserialize(reader);
                reader.Close();
            }

            return retVal;
        }

        public void Write(string filename, bool overwrite) {
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, overwrite ? System.IO.FileMode.Create :
                System.IO.FileMode.CreateNew, System.IO.FileAccess.Write)) {
                CreateSerializer().Serialize(fs, this);
            }
        }

        public System.Xml.XmlDocument Write() {
            System.Xml.XmlDocument retVal = new System.Xml.XmlDocument();

            using (System.IO.Stream s = new System.IO.MemoryStream()) {
                CreateSerializer().Serialize(s, this);
                s.Seek(0L, System.IO.SeekOrigin.Begin);
                retVal.Load(s);
                s.Close();
            }

            return retVal;
        }

        public config SaveSearch(string displayID, System.Collections.Generic.List<panelsTypePanel> panelList) {
            config cfg = new config() {
                configID = configID,
                connections = connections,
                panels = panelList.ToArray(),
                displays = new displaysTypeDisplay[1]
            };
            cfg.displays[0] = FindDisplay(displayID, false);
            return cfg;
        }

        public displaysTypeDisplay FindDisplay(string displayID, bool removeOthers) {
            displaysTypeDisplay retVal = null;
            
            if (displays == null) {
                throw new Exception("The file does not contain any display object");
            } else if (string.IsNullOrEmpty(displayID)) {
                retVal = displays[0];
            }
            else {
                foreach (displaysTypeDisplay display in displays) {
                    if (display.displayID == displayID) { 
                        retVal = display;
                        break;
                    }
                }
            }

            if (retVal == null) {
                throw new Exception("Unable to find display ID: " + displayID);
            }

            if (removeOthers && displays.Length > 1) {
                displays = new displaysTypeDisplay[1];
                displays[0] = retVal;

                // Some displays share common panels & controls, figure out which ones to remove
                // This only works if the ids are known ahead of time and follow a conventional
                // naming scheme.
                bool withAnd = false;
                string prefix;
                if (retVal.displayID == "active_count") {
                    prefix = "ac_";
                } else if (retVal.displayID == "power_search") {
                    prefix = "ps_";
                } else if (retVal.displayID == "sql") {
                    prefix = "sql_";
                    withAnd = true;
                } else {
                    prefix = null;
                }
                if (prefix != null) {
                    // Panels
                    System.Collections.Generic.List<panelsTypePanel> panelKeep = new System.Collections.Generic.List<panelsTypePanel>();
                    foreach (panelsTypePanel panel in panels) {
                        if (!panel.panelID.Contains("_") || panel.panelID.StartsWith(prefix)) {
                            panelKeep.Add(panel);
                        }
                    }
                    panels = panelKeep.ToArray();

                    // Controls
                    System.Collections.Generic.List<controlsTypeControl> ctlKeep = new System.Collections.Generic.List<controlsTypeControl>();
                    foreach (controlsTypeControl c in controls) {
                        if (c.controlID == "search") {
                            if (!withAnd) {
                                ctlKeep.Add(c);
                            }
                        } else if (!c.controlID.Contains("_") || c.controlID.StartsWith(prefix)) {
                            ctlKeep.Add(c);
                        }
                    }
                    controls = ctlKeep.ToArray();
                }
            }

            return retVal;
        }

        public void AddDisplay(displaysTypeDisplay newDisplay) {
            if (displays == null) {
                displays = new displaysTypeDisplay[1];
                displays[0] = newDisplay;
            }
            else {
                System.Collections.Generic.List<displaysTypeDisplay> displayList =
                    new System.Collections.Generic.List<displaysTypeDisplay>(displays);
                displayList.Add(newDisplay);

                displays = displayList.ToArray();
            }
        }

        public void DeleteDisplay(string displayId) {
            bool found = false;

            if (displays != null) {
                System.Collections.Generic.List<displaysTypeDisplay> displayList = 
                    new System.Collections.Generic.List<displaysTypeDisplay>();

                foreach (displaysTypeDisplay display in displays) {
                    if (display.displayID == displayId) {
                        found = true;
                    }
                    else {
                        displayList.Add(display);
                    }
                }

                if (found) {
                    displays = displayList.ToArray();
                }
            }

            if (!found) {
                throw new Exception("Display " + displayId + " not found");
            }
        }

        /// <summary>
        /// Find panel based on panel ID
        /// </summary>
        public panelsTypePanel FindPanel(string panelID) {
            panelsTypePanel retVal = FindPanel(panels, panelID);

            if (retVal == null) {
                throw new Exception("Unable to find panel ID: " + panelID);
            }
            
            return retVal;
        }

        public void AddPanel(panelsTypePanel newPanel) {
            if (panels == null) {
                panels = new panelsTypePanel[1];
                panels[0] = newPanel;
            }
            else {
                System.Collections.Generic.List<panelsTypePanel> panelList =
                    new System.Collections.Generic.List<panelsTypePanel>(panels);
                panelList.Add(newPanel);

                panels = panelList.ToArray();
            }
        }

        public void DeletePanel(string panelId) {
            bool found = false;

            if (panels != null) {
                System.Collections.Generic.List<panelsTypePanel> panelList =
                    new System.Collections.Generic.List<panelsTypePanel>();

                foreach (panelsTypePanel panel in panels) {
                    if (panel.panelID == panelId) {
                        found = true;
                    }
                    else {
                        panelList.Add(panel);
                    }
                }

                if (found) {
                    panels = panelList.ToArray();
                }
            }
        }

        public controlsTypeControl FindControl(string controlID, bool clone) {
            controlsTypeControl retVal = null;

            if (controlID == null) {
                retVal = controls[0];
            }
            else {
                foreach (controlsTypeControl control in controls) {
                    if (control.controlID == controlID) {
                        retVal = control;
                        break;
                    }
                }

                if (retVal == null) {
                    throw new Exception("Unable to find control ID: " + controlID);
                }
            }

            if (clone) {
                if (_ctlSerializer == null) {
                    _ctlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(controlsTypeControl));
                }
                using (System.IO.Stream s = new System.IO.MemoryStream()) {
                    _ctlSerializer.Serialize(s, retVal);
                    s.Seek(0L, System.IO.SeekOrigin.Begin);
                    retVal = (controlsTypeControl)_ctlSerializer.Deserialize(s);
                    s.Close();
                }
            }

            return retVal;
        }

        public void AddControl(controlsTypeControl newControl) {
            if (controls == null) {
                controls = new controlsTypeControl[1];
                controls[0] = newControl;
            }
            else {
                System.Collections.Generic.List<controlsTypeControl> controlList =
                    new System.Collections.Generic.List<controlsTypeControl>(controls);
                controlList.Add(newControl);

                controls = controlList.ToArray();
            }
        }

        public void DeleteControl(string controlId) {
            bool found = false;

            if (controls != null) {
                System.Collections.Generic.List<controlsTypeControl> controlList =
                    new System.Collections.Generic.List<controlsTypeControl>();

                foreach (controlsTypeControl control in controls) {
                    if (control.controlID == controlId) {
                        found = true;
                    }
                    else {
                        controlList.Add(control);
                    }
                }

                if (found) {
                    controls = controlList.ToArray();
                }
            }
        }

        static private panelsTypePanel FindPanel(panelsTypePanel[] panels, string panelID) {
                    panelsTypePanel retVal = null;

                    for (int i = 0; i < panels.Length; i++) {
                        if (panels[i].panelID == panelID) {
                            retVal = panels[i];
                            break;
                        } else {
                            if (panels[i].Panels != null) {
                                retVal = FindPanel(panels[i].Panels, panelID);
                                if (retVal != null) {
                                    break;
                                }
                            }
                        }
                    }

                    return retVal;
                }

        static private void UnknownNodeError(object sender, System.Xml.Serialization.XmlNodeEventArgs e) {
            throw new Exception(string.Format(
                "Unknown Node Name \"{0}\" at line {1} position {2}", e.Name, e.LineNumber, e.LinePosition));
        }

        static private void UnknownAttributeError(object sender, System.Xml.Serialization.XmlAttributeEventArgs e) {
            throw new Exception(string.Format(
                "Unknown Attribute Name \"{0}\" with a value of \"{1}\" at line {2} position {3}",
                e.Attr.Name, e.Attr.Value, e.LineNumber, e.LinePosition));
        }

        static private void UnreferencedObjectError(object sender, System.Xml.Serialization.UnreferencedObjectEventArgs e) {
            throw new Exception(string.Format("Unreferenced Object ID \"{0}\", object: {1}", 
                e.UnreferencedId, e.UnreferencedObject.ToString()));
        }

        static private void UnknownElementError(object sender, System.Xml.Serialization.XmlElementEventArgs e) {
            throw new Exception(string.Format("Unknown Element at line {0} position {1}", e.LineNumber, e.LinePosition));
        }

        static private System.Xml.Serialization.XmlSerializer CreateSerializer() {
            System.Xml.Serialization.XmlSerializer retVal = new System.Xml.Serialization.XmlSerializer(typeof(config));
            retVal.UnknownNode += new XmlNodeEventHandler(UnknownNodeError);
            retVal.UnknownAttribute += new XmlAttributeEventHandler(UnknownAttributeError);
            retVal.UnknownElement += new XmlElementEventHandler(UnknownElementError);
            return retVal;
        }
    }

}
