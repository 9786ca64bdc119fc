using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Welnetix.OmniAccess.EA
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "Welnetix")]
    public class nodesType {

        private string numNodesField;

        private nodesTypeNode[] nodeField;

        [XmlElementAttribute(DataType="positiveInteger")]
        public string numNodes {
            get {
                return this.numNodesField;
            }
            set {
                this.numNodesField = value;
            }
        }

        [XmlElementAttribute("node")]
        public nodesTypeNode[] node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }

        internal nodesTypeNode[] GetNodes()
        {
            return node ?? Empty;
        }

        internal void SetDatabase(databasesTypeDatabase db)
        {
            foreach (nodesTypeNode node in GetNodes())
            {
                node.Database = db;
            }
        }

        internal void AddNode(nodesTypeNode item)
        {
            List<nodesTypeNode> list = ToList(node);
            list.Add(item);
            node = list.ToArray();
            numNodes = list.Count.ToString();
        }


        internal nodesTypeNode GetNode(string name)
        {
            nodesTypeNode node = null;
            foreach (nodesTypeNode n in GetNodes())
            {
                if (n.name == name)
                {
                    node = n;
                    break;
                }
            }
            return node;
        }

        internal void UpdateStatistics(nodesType source)
        {
            nodesTypeNode target;
            foreach (nodesTypeNode node in source.GetNodes())
            {
                target = GetNode(node.name);
                if (target != null)
                {
                    target.UpdateStatistics(node);
                }
            }
        }

        private List<nodesTypeNode> ToList(nodesTypeNode[] array)
        {
            List<nodesTypeNode> list = new List<nodesTypeNode>();
            if ((array != null) && (array.Length > 0))
            {
                list.AddRange(array);
            }
            return list;
        }


        internal static nodesTypeNode[] Empty = new nodesTypeNode[0];
    }

    #region nodesType.nodesTypeNodeStatistics

    [Serializable()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "Welnetix")]
    public class nodesTypeNodeStatistics
    {

        private System.DateTime dateIndexesInstalledField;

        private bool dateIndexesInstalledFieldSpecified;

        public System.DateTime dateIndexesInstalled
        {
            get
            {
                return this.dateIndexesInstalledField;
            }
            set
            {
                this.dateIndexesInstalledField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool dateIndexesInstalledSpecified
        {
            get
            {
                return this.dateIndexesInstalledFieldSpecified;
            }
            set
            {
                this.dateIndexesInstalledFieldSpecified = value;
            }
        }
    }

    #endregion

    [Serializable()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [XmlTypeAttribute(Namespace = "Welnetix")]
    public enum databaseNodeTypeType
    {
        LOCAL,
        REMOTE,
    }
}
