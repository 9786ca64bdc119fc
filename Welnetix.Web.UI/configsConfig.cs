using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Welnetix.OmniAccess.EA;

namespace Welnetix.Web.UI
{
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType=true, Namespace="OmniSearch")]
    public class configsConfig
    {
        private string configIDField;
        private globalType globalField;
        private connectionsType connectionsField;
        private displaysTypeDisplay[] displaysField;
        private panelsTypePanel[] panelsField;

        public displaysTypeDisplay GetDisplay(string displayID)
        {
            if (String.IsNullOrEmpty(displayID))
            {
                return displays[0];
            }
            else
            {
                displaysTypeDisplay display = null;

                for (int index = 0; index < displays.Length; index++)
                {
                    if (displays[index].displayID == displayID)
                    {
                        display = displays[index];
                        break;
                    }
                }

                if (display == null)
                {
                    throw new Exception("Invalid Display ID");
                }
                else
                {
                    return display;
                }
            }
        }

        public panelsTypePanel FindPanel(String panelID)
        {
            panelsTypePanel panel = FindPanel(panels, panelID);

            if (panel == null)
            {
                throw new Exception("Unable to find panel ID: " + panelID);                
            }
            else
            {
                return panel;
            }
        }

        public configs SaveSearch(string displayID, List<panelsTypePanel> panelList)
        {
            configsConfig xmlConfig = new configsConfig();
            xmlConfig.configID = this.configID;
            xmlConfig.connections = this.connections;
            xmlConfig.panels = panelList.ToArray();
            xmlConfig.displays = new displaysTypeDisplay[1];
            xmlConfig.displays[0] = GetDisplay(displayID);

            configs configsXml = new configs();

            configsXml.config = new configsConfig[1];
            configsXml.config[0] = xmlConfig;

            return configsXml;
        }

        private static panelsTypePanel FindPanel(panelsTypePanel[] panels, string panelID)
        {
            panelsTypePanel panel = null;

            for (int index = 0; index < panels.Length; index++)
            {
                if (panels[index].panelID == panelID)
                {
                    panel = panels[index];
                    break;
                }
                else if (panels[index].panels != null)
                {
                    panel = FindPanel(panels[index].panels, panelID);

                    if (panel != null)
                    {
                        break;
                    }
                }
            }

            return panel;
        }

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
    }
}
