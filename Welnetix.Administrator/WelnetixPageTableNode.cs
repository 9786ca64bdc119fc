using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// A table node, a popup of the table panel's nodes grid: physical file, partitioning, index
    /// maintenance, caching, auto filter and options.
    /// </summary>
    internal class WelnetixPageTableNode : WelnetixPopupPage
    {
        public void InitializePage(OdxTableNode node)
        {
            AddText("Physical", node.Physical, v => node.Physical = v);
            AddText("Partition By", node.PartitionBy, v => node.PartitionBy = v);
            AddList("Index Maintenance", WelnetixEnum.GetEnumValues(typeof(OdxIndexMaintenanceType)), node.IndexMaintenance, v => node.IndexMaintenance = (OdxIndexMaintenanceType)v);
            AddList("Caching", WelnetixEnum.GetEnumValues(typeof(OdxTableCachingType)), node.Caching, v => node.Caching = (OdxTableCachingType)v);
            AddText("Auto Filter", node.AutoFilter, v => node.AutoFilter = v);
            AddText("Options", node.Options, v => node.Options = v);
        }

        /// <summary>
        /// Wraps a table node for binding its fields on the table panel.
        /// </summary>
        internal class Data : WelnetixUserData
        {
            private OdxTableNode _node;

            public string Physical { get { return _node.Physical; } set { _node.Physical = value; } }
            public OdxIndexMaintenanceType IndexMaintenance { get { return _node.IndexMaintenance; } set { _node.IndexMaintenance = value; } }
            public OdxTableCachingType Caching { get { return _node.Caching; } set { _node.Caching = value; } }
            public string AutoFilter { get { return _node.AutoFilter; } set { _node.AutoFilter = value; } }
            public string Options { get { return _node.Options; } set { _node.Options = value; } }

            public Data(OdxTableNode node) { _node = node; }
            public void SetSource(OdxTableNode node) { _node = node; }
        }
    }
}
