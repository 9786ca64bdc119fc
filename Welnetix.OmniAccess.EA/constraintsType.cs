using System;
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
    public class constraintsType
    {
        internal static constraintsTypeConstraint[] Empty = new constraintsTypeConstraint[0];
        private constraintsTypeConstraint[] _all;
        private string numConstraintsField;

        private constraintsTypeConstraint[] constraintField;

        #region Internal Members

        internal constraintsTypeConstraint[] GetConstraints(bool includeDeleted)
        {
            constraintsTypeConstraint[] constraints;
            if (includeDeleted && this._all != null)
            {
                constraints = this._all;
            }
            else
            {
                constraints = this.constraint;
                if (constraints == null)
                {
                    return Empty;
                }
            }
            return constraints;
        }

        internal void SetTable(tablesTypeTable tbl)
        {
            foreach (constraintsTypeConstraint constr in GetConstraints(false))
            {
                constr.Table = tbl;
            }
        }

        internal void AddConstraint(constraintsTypeConstraint constr)
        {
            constraint = AddConstraint(this.constraint, constr);
            this.numConstraints = this.constraint.Length.ToString();
            if (this._all != null)
            {
                this._all = this.AddConstraint(this._all, constr);
            }
        }

        internal void DeleteConstraint(constraintsTypeConstraint constr)
        {
            if (this._all == null) // initial undo stack
            {
                this._all = constraint;
            }
            List<constraintsTypeConstraint> constrs = ToList(this.constraint);
            constrs.Remove(constr);
            this.constraint = constrs.ToArray();
            this.numConstraints = constrs.Count.ToString();
        }

        internal void RestoreConstraint(constraintsTypeConstraint constr)
        {
            if (this._all == null) // initial undo stack
            {
                this._all = constraint;
            }
            List<constraintsTypeConstraint> constrs = ToList(this.constraint);
            int lstIndex = 0;
            int allIndex = 0;
            int insertIndex = -1;
            // find index in list
            while (lstIndex < constrs.Count)
            {
                if (object.ReferenceEquals(this._all[allIndex], constraint[lstIndex]))
                {
                    allIndex += 1;
                    lstIndex += 1;
                }
                else
                {
                    if (object.ReferenceEquals(this._all[allIndex], constr))
                    {
                        insertIndex = lstIndex;
                        break;
                    }
                    allIndex += 1;
                }
            }
            // insert into list
            if (insertIndex == -1)
            {
                constrs.Add(constr);
            }
            else
            {
                constrs.Insert(insertIndex, constr);
            }
            // save arrays
            this.constraint = constrs.ToArray();
            this.numConstraints = constrs.Count.ToString();
        }

        internal constraintsTypeConstraint GetConstraint(string name)
        {
            constraintsTypeConstraint constr = null;
            // match on name
            foreach (constraintsTypeConstraint candidate in GetConstraints(false))
            {
                if (candidate.name == name)
                {
                    constr = candidate;
                    break;
                }
            }
            return constr;
        }

        internal constraintsTypeConstraint GetConstraint(tableConstraintType type)
        {
            constraintsTypeConstraint constr = null;
            // match on type
            foreach (constraintsTypeConstraint candidate in GetConstraints(false))
            {
                if (candidate.type == type)
                {
                    constr = candidate;
                    break;
                }
            }
            return constr;
        }
        internal ConversionStatus GetConversionStatus()
        {
            ConversionStatus status = GetUniqueKeyConversionStatus();
            foreach (constraintsTypeConstraint constr in this.GetConstraints(false))
            {
                ConversionStatus s = constr.GetConversionStatus();
                if (s.Flag != ConversionFlag.OK)
                {
                    if (status == null)
                    {
                        status = new ConversionStatus(s);
                    }
                    else
                    {
                        status.Message = string.Format("{0}\n{1}", status.Message, s.Message);
                    }
                }
            }
            if (status == null)
            {
                status = new ConversionStatus(ConversionFlag.OK, null);
            }
            return status;
        }

        internal ConversionStatus GetUniqueKeyConversionStatus()
        {
            ConversionStatus status = null;
            int count = 0;
            foreach (constraintsTypeConstraint constr in this.GetConstraints(false))
            {
                if (constr.type == tableConstraintType.UNIQUE)
                {
                    count += 1;
                }
            }
            if (count == 0)
            {
                status = new ConversionStatus(ConversionFlag.Error, "This table has neither a native rowid nor a primary key\nthat Welnetix can use to uniquely identify each row in its indexes.\nPlease add a unique key constraint for this table.");
            }
            return status;
        }

        internal string[] GetParentTables()
        {
            List<string> tables = new List<string>();
            foreach (constraintsTypeConstraint constr in this.GetConstraints(false))
            {
                if (constr.type == tableConstraintType.FOREIGN)
                {
                    tables.Add(constr.referenceTableName);
                }
            }
            return tables.ToArray();
        }

        #endregion

        #region Private Members

        private constraintsTypeConstraint[] AddConstraint(constraintsTypeConstraint[] source, constraintsTypeConstraint constr)
        {
            List<constraintsTypeConstraint> constrs = ToList(source);
            constrs.Add(constr);
            return constrs.ToArray();
        }
        
        private List<constraintsTypeConstraint> ToList(constraintsTypeConstraint[] array)
        {
            List<constraintsTypeConstraint> data = new List<constraintsTypeConstraint>();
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
        public string numConstraints
        {
            get
            {
                return this.numConstraintsField;
            }
            set
            {
                this.numConstraintsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("constraint")]
        public constraintsTypeConstraint[] constraint
        {
            get
            {
                return this.constraintField;
            }
            set
            {
                this.constraintField = value;
            }
        }

        #endregion
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Welnetix")]
    public class constraintsTypeConstraint
    {
        #region Internal members

        internal constraintsTypeConstraint()
        {
        }

        #endregion

        #region Public Members

        public constraintsTypeConstraint(tablesTypeTable tbl)
        {
            _table = tbl;
        }

        public ConversionStatus GetConversionStatus()
        {
            if (_conversionStatus != null)
            {
                _conversionStatus = null;
            }
            if (this.type == tableConstraintType.PRIMARY || this.type == tableConstraintType.UNIQUE)
            {
                // Welnetix supports one unique key per table...
                int count = 0;
                foreach(constraintsTypeConstraint constr in _table.GetConstraints(false))
                {
                    if (constr.type == this.type)
                    {
                        count += 1;
                        if (count > 1)
                        {
                            _conversionStatus = new ConversionStatus(ConversionFlag.Error, string.Format("Welnetix restricts a table to one {0} key.\nPlease remove all but one {0} key for this table.", (this.type == tableConstraintType.PRIMARY) ? "primary" : "unique"));
                            break;
                        }
                    }
                }
            }
            if (_conversionStatus == null)
            {
                if (type == tableConstraintType.UNIQUE)
                {
                    CheckUniqueKeyConversion();
                }
                if (_conversionStatus == null)
                {
                    _conversionStatus = new ConversionStatus(ConversionFlag.OK, null);
                }
            }
            return _conversionStatus;
        }

        internal void AddDefaultUniqueKeyColumn()
        {
            constraintColumns = new constraintsTypeConstraintConstraintColumns();
            constraintColumns.constraintColumn = new constraintsTypeConstraintConstraintColumnsConstraintColumn[1];
            constraintColumns.numConstraintColumns = "1";
            constraintColumns.constraintColumn[0] = new constraintsTypeConstraintConstraintColumnsConstraintColumn();
            constraintColumns.constraintColumn[0].name = "$ROWID"; 
        }
        #endregion

        #region Private Members

        private void CheckUniqueKeyConversion()
        {
            // check against the primary key constraint
            bool found = false;
            int tgtColCnt = 0;
            int.TryParse(this.constraintColumns.numConstraintColumns, out tgtColCnt);
            foreach(constraintsTypeConstraint constr in this._table.GetConstraints(false))
            {
                if (constr.type == tableConstraintType.PRIMARY)
                {
                    int srcColCnt = 0;
                    int.TryParse(constr.constraintColumns.numConstraintColumns, out srcColCnt);
                    if (tgtColCnt != srcColCnt)
                        break;
                    found = true;
                    for (int i = 0; i < tgtColCnt; i++)
                    {
                        if (this.constraintColumns.constraintColumn[i].name != constr.constraintColumns.constraintColumn[i].name)
                        {
                            found = false;
                            break;
                        }
                    }
                    break;
                }
            }
            if (!found)
                return;
            found = false;
            // check against the indexes
            foreach (indexesTypeIndex indx in this._table.GetIndexes(false))
            {
                if (indx.type == indexTypeType.NATIVE)
                {
                    int srcColCnt = 0;
                    int.TryParse(indx.indexComponents.numIndexComponents, out srcColCnt);
                    if (tgtColCnt == srcColCnt)
                    {
                        found = true;
                        for (int i = 0; i < tgtColCnt; i++)
                        {
                            if (this.constraintColumns.constraintColumn[i].name != indx.indexComponents.indexComponent[i].columnName)
                            {
                                found = false;
                                break;
                            }
                        }
                        if (found)
                            break;
                    }
                }
            }
            if (!found)
            {
                // primary key didn't exactly map to a native index
                _conversionStatus = new ConversionStatus(ConversionFlag.Error,"The primary key on this table is being represented in the\nWelnetix indexes as the method of accessing each unique row.\nIt does not appear to be natively indexed by the underlying database.\nPlease add a native index to this primary key.");
            }
        }
        private string nameField;

        private constraintsTypeConstraintConstraintColumns constraintColumnsField;

        private string referenceConstraintNameField;

        private string referenceTableNameField;

        private string numberField;

        private tableConstraintType typeField;

        private tablesTypeTable _table;

        private ConversionStatus _conversionStatus;

        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public tablesTypeTable Table
        {
            get
            {
                return this._table;
            }
            set
            {
                this._table = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string name
        { 
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public constraintsTypeConstraintConstraintColumns constraintColumns
        {
            get
            {
                return this.constraintColumnsField;
            }
            set
            {
                this.constraintColumnsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string referenceConstraintName
        {
            get
            {
                return this.referenceConstraintNameField;
            }
            set
            {
                this.referenceConstraintNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string referenceTableName
        {
            get
            {
                return this.referenceTableNameField;
            }
            set
            {
                this.referenceTableNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public tableConstraintType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        #endregion
    }
}
