using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Welnetix.OmniAccess.EA {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class partitionsType {
        
        private partitionsTypePartition[] _all;

        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numPartitions {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("partition")]
        public partitionsTypePartition[] partition {
            get;
            set;
        }

        internal static partitionsTypePartition[] Empty = new partitionsTypePartition[0];

        internal partitionsTypePartition[] GetPartitions(bool includeDeleted){
            return ((includeDeleted && !(_all == null)) ? _all : (partition ?? Empty));
        }

        internal void SetTable(tablesTypeTable tbl){
            foreach(partitionsTypePartition p in GetPartitions(false)){
                p.Table = tbl;
            }
        }

        internal void AddPartition(partitionsTypePartition part){
            partition = AddPartition(partition, part);
            numPartitions = partition.Length.ToString();
            if(_all != null){
                _all = AddPartition(_all, part);
            }
        }

        internal void DeletePartition(partitionsTypePartition part){
            if(_all == null){
                _all = partition;
            }
            List<partitionsTypePartition> list = ToList(partition);
            list.Remove(part);
            partition = list.ToArray();
            numPartitions = list.Count.ToString();
        }

        internal void RestorePartition(partitionsTypePartition part){
            if(_all == null){
                _all = partition;
            }
            List<partitionsTypePartition> list = ToList(partition);
            int destIx, srcIx, ix;
            destIx = srcIx = 0;
            ix = -1;
            while(destIx < list.Count){
                if(_all[srcIx] == partition[destIx]){
                    ++destIx;
                    ++srcIx;
                    continue;
                }
                if(_all[srcIx] == part){
                    ix = destIx;
                    break;
                }
                ++srcIx;
            }
            if(ix == -1){
                list.Add(part);
            } else {
                list.Insert(ix, part);
            }
            partition = list.ToArray();
            numPartitions = list.Count.ToString();
        }

        internal partitionsTypePartition GetPartition(string name){
            partitionsTypePartition p = null;
            foreach(partitionsTypePartition item in GetPartitions(false)){
                if(item.name == name){
                    p = item;
                    break;
                }
            }
            return p;
        }

        internal void UpdateStatistics(partitionsType source){
            partitionsTypePartition p;
            foreach(partitionsTypePartition item in source.GetPartitions(false)){
                if((p = GetPartition(item.name)) != null){
                    p.UpdateStatistics(item);
                }
            }
        }

        private partitionsTypePartition[] AddPartition(partitionsTypePartition[] source, partitionsTypePartition part){
            List<partitionsTypePartition> list = ToList(source);
            list.Add(part);
            return list.ToArray();
        }

        private List<partitionsTypePartition> ToList(partitionsTypePartition[] array){
            List<partitionsTypePartition> list = new List<partitionsTypePartition>();
            if(!(array == null || array.Length == 0)){
                list.AddRange(array);
            }
            return list;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class partitionsTypePartition {
        
        private tablesTypeTable _table;
        private bool _deleted;
        private bool _buildInProgress;
        private partitionsTypePartitionStatistics _stat;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name {
            get;
            set;
        }
        
        public string physical {
            get;
            set;
        }
        
        public string partitionBy {
            get;
            set;
        }
        
        public applicationType application {
            get;
            set;
        }
        
        public documentationType documentation {
            get;
            set;
        }
        
        public partitionsTypePartitionStatistics statistics {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tablesTypeTable Table {
            get {
                return _table;
            }
            set {
                _table = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Deleted {
            get {
                return _deleted;
            }
            set {
                _deleted = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BuildInProgress {
            get {
                return _buildInProgress;
            }
            set {
                _buildInProgress = value;
                _table.SetBuildCount(value);
            }
        }

        internal partitionsTypePartition() : this(null){}

        public partitionsTypePartition(tablesTypeTable tbl){
            _table = tbl;
        }

        internal void UpdateStatistics(partitionsTypePartition source){
            _stat = source.statistics;
        }
    }
}
