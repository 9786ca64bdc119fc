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
    public class columnsType {
        
        private columnsTypeColumn[] _all;

        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numColumns {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("column")]
        public columnsTypeColumn[] column {
            get;
            set;
        }

        internal static columnsTypeColumn[] Empty = new columnsTypeColumn[0];

        internal columnsTypeColumn[] GetColumns(bool includeDeleted){
            return ((includeDeleted && !(_all == null)) ? _all : (column ?? Empty));
        }

        internal void SetTable(tablesTypeTable tbl){
            foreach(columnsTypeColumn c in GetColumns(false)){
                c.Table = tbl;
            }
        }

        internal void AddColumn(columnsTypeColumn col){
            column = AddColumn(column, col);
            numColumns = column.Length.ToString();
            if(_all != null){
                _all = AddColumn(_all, col);
            }
        }

        internal void DeleteColumn(columnsTypeColumn col){
            if(_all == null){
                _all = column;
            }
            List<columnsTypeColumn> list = ToList(column);
            list.Remove(col);
            column = list.ToArray();
            numColumns = list.Count.ToString();
        }

        internal void RestoreColumn(columnsTypeColumn col){
            if(_all == null){
                _all = column;
            }
            List<columnsTypeColumn> list = ToList(column);
            int destIx, srcIx, ix;
            destIx = srcIx = 0;
            ix = -1;
            while(destIx < list.Count){
                if(_all[srcIx] == column[destIx]){
                    ++destIx;
                    ++srcIx;
                    continue;
                }
                if(_all[srcIx] == col){
                    ix = destIx;
                    break;
                }
                ++srcIx;
            }
            if(ix == -1){
                list.Add(col);
            } else {
                list.Insert(ix, col);
            }
            column = list.ToArray();
            numColumns = list.Count.ToString();
        }

        internal columnsTypeColumn GetColumn(string name){
            columnsTypeColumn col = null;
            foreach(columnsTypeColumn item in GetColumns(false)){
                if(item.name == name){
                    col = item;
                    break;
                }
            }
            return col;
        }

        internal void UpdateStatistics(columnsType source){
            columnsTypeColumn col;
            foreach(columnsTypeColumn item in source.GetColumns(false)){
                if((col = GetColumn(item.name)) != null){
                    col.UpdateStatistics(item);
                }
            }
        }

        internal ConversionStatus GetConversionStatus(){
            ConversionStatus result = null;
            ConversionStatus cs;
            foreach(columnsTypeColumn col in GetColumns(false)){
                cs = col.GetConversionStatus();
                if(cs.Flag == ConversionFlag.Error){
                    if(result == null){
                        result = new ConversionStatus(ConversionFlag.Error, null);
                    } else {
                        result.Flag = ConversionFlag.Error;
                    }
                    result.Message = "There is an error in one or more of the Welnetix column conversion";
                    break;
                }
                if(cs.Flag == ConversionFlag.Warning && result == null){
                    result = new ConversionStatus(ConversionFlag.Warning, "There is a warning in one or more of the Welnetix column conversion");
                }
            }
            if(result == null){
                result = new ConversionStatus(ConversionFlag.OK, null);
            }

            return result;
        }

        internal int GetLength(){
            int len = 0;
            if(column != null){
                foreach(columnsTypeColumn c in GetColumns(false)){
                    len += c.GetLength();
                }
            }
            return len;
        }

        private columnsTypeColumn[] AddColumn(columnsTypeColumn[] source, columnsTypeColumn col){
            List<columnsTypeColumn> list = ToList(source);
            list.Add(col);
            return list.ToArray();
        }

        private List<columnsTypeColumn> ToList(columnsTypeColumn[] array){
            List<columnsTypeColumn> list = new List<columnsTypeColumn>();
            if(!(array == null || array.Length == 0)){
                list.AddRange(array);
            }
            return list;
        }
    }
}
