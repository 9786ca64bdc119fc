using System.ComponentModel;
using System.Collections.Generic;

namespace Welnetix.OmniAccess.EA
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "Welnetix")]
    public class databaseNodesType
    {
        internal static databaseNodesTypeNode[] Empty = new databaseNodesTypeNode[0];
        
        private string numNodesField;

        private databaseNodesTypeNode[] nodeField;

        #region Internal Members

        internal databaseNodesTypeNode[] GetNodes()
        {
            return node ?? Empty;
        }

        internal void SetDatabase(databasesTypeDatabase db)
        {
            foreach (databaseNodesTypeNode node in this.GetNodes())
            {
                node.Database = db;
            }
        }

        internal void AddNode(databaseNodesTypeNode item)
        {
            List<databaseNodesTypeNode> lst = ToList(this.node);
            lst.Add(item);
            this.node = lst.ToArray();
            this.numNodes = lst.Count.ToString();
        }
        internal databaseNodesTypeNode GetNode(string name)
        {
            databaseNodesTypeNode node = null;
            // match on name
            foreach (databaseNodesTypeNode candidate in GetNodes())
            {
                if (candidate.nodeName == name)
                {
                    node = candidate;
                    break;
                }
            }
            return node;
        }
        internal void UpdateStatistics(databaseNodesType source)
        {
            foreach (databaseNodesTypeNode node in source.GetNodes())
            {
                databaseNodesTypeNode nodeTgt = GetNode(node.nodeName);
                if (nodeTgt != null)
                {
                    nodeTgt.UpdateStatistics(node);
                }
            }
        }

        #endregion

        #region Private Members

        private List<databaseNodesTypeNode> ToList(databaseNodesTypeNode[] array)
        {
            List<databaseNodesTypeNode> data = new List<databaseNodesTypeNode>();
            if (array != null && array.Length > 0)
            {
                data.AddRange(array);
            }
            return data;
        }
        #endregion

        #region Public Properties

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "positiveInteger")]
        public string numNodes
        {
            get
            {
                return this.numNodesField;
            }
            set
            {
                this.numNodesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("node")]
        public databaseNodesTypeNode[] node
        {
            get
            {
                return this.nodeField;
            }
            set
            {
                this.nodeField = value;
            }
        }

        #endregion
    }
}
