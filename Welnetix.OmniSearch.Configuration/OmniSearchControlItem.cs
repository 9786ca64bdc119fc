using System;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// Base for every search control. The defaults here mean no criteria (null), no count (-1), and
    /// user input present (true).
    /// </summary>
    [Serializable]
    public abstract class OmniSearchControlItem
    {
        /// <summary>
        /// Unique ID of control within omnisearch.
        /// </summary>
        protected string _controlID = null;

        /// <summary>
        /// Gets the unique ID of control within OmniSearch
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <returns>Unique control ID.</returns>
        internal string GetUniqueID(OmniSearchData compositeData)
        {
            if (this._controlID == null)
            {
                // The ID is taken from compositeData on first use and then kept, so later calls
                // return the same ID.
                this._controlID = compositeData.UniqueControlID;
            }
            return this._controlID;
        }

        /// <summary>
        /// Criteria column for control's selection to avoid re-evaluating on postbacks.
        /// </summary>
        protected string _criteriaColumn = null;

        /// <summary>
        /// Gets criteria column.
        /// </summary>
        internal string CriteriaColumn
        {
            get
            {
                return this._criteriaColumn;
            }
            set
            {
                this._criteriaColumn = value;
            }
        }

        /// <summary>
        /// Indicates whether criteria column is numeric or textual.
        /// </summary>
        protected bool _numericCriteria = false;
                
        /// <summary>
        /// Gets numericCriteria.
        /// </summary>
        internal bool NumericCriteria
        {
            get
            {
                return this._numericCriteria;
            }
            set
            {
                this._numericCriteria = value;
            }
        }

        /// <summary>
        /// Boolean operator
        /// </summary>
        protected string _booleanOperator = null;

        /// <summary>
        /// Gets booleanOperator.
        /// </summary>
        internal string BooleanOperator
        {
            get
            {
                return this._booleanOperator;
            }
        }
        /// <summary>
        /// Create an empty control item for session that
        /// will be populated further during control
        /// lifecycle.
        /// </summary>
        public OmniSearchControlItem()
        {
        }

        /// <summary>
        /// Create controls at omnisearch runtime.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="panel">Panel and control configured at design time.</param>
        /// <returns>Runtime control object for user-defined views.</returns>
        public abstract object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);

        /// <summary>
        /// Called when control is in edit mode. Prepare control for editing, if necessary.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        public virtual void EditRuntimeControl(OmniSearchData compositeData)
        {
            return;
        }

        /// <summary>
        /// This method is called after a postback and control
        /// specific events have processed but before any auto
        /// postbacks are called.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        /// <param name="panel">Panel being displayed.</param>
        /// <param name="control">Control definition.</param>
        public virtual void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
        }

        /// <summary>
        /// This method is called after a postback and control
        /// specific events have processed but right at the point
        /// the web control is about to be refreshed.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        /// <param name="control">Control definition.</param>
        public virtual void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
        {
        }

        /// <summary>
        /// Cleanup after control has been perform its job.
        /// </summary>
        public abstract void UnloadControl();

        /// <summary>
        /// Reset omnisearch to default state by clearing any local sessions.
        /// </summary>
        public virtual void ResetSearch()
        {
        }

        /// <summary>
        /// Gets the criteria for control as the caller.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="caller">Control to which this will be supplying criteria.</param>
        /// <returns>Criteria against which to compare.</returns>
        public virtual string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller) 
        {
            return null;
        }

        /// <summary>
        /// Gets the client ID for control or other controls within that control.
        /// </summary>
        /// <returns>Client ID of control or null if not line-of-business control.</returns>
        public virtual string GetClientID()
        {
            return null;
        }

        /// <summary>
        /// Raises the callback event for the database control
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="control">Control definition.</param>
        /// <param name="args">Arguments to callback. future use.</param>
        public virtual string RaiseCallbackEvent(OmniSearchData compositeData, controlsTypeControl control, string args)
        {
            return null;
        }

        /// <summary>
        /// Gets the criteria that this control provides for the targeted control.
        /// </summary>
        /// <param name="sourceCriteria">Criteria specified by source.</param>
        /// <param name="caller">Control to which criteria will be provided.</param>
        /// <param name="useAndOperator">AND or OR operator to target control.</param>
        /// <returns>Criteria to use for the caller.</returns>
        public virtual string GetTargetCriteria(string sourceCriteria, OmniSearchControlItem caller, bool useAndOperator)
        {
            return null;
        }

        /// <summary>
        /// Gets the row count for the criteria passed.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="control">Control definition.</param>
        /// <returns>Row count.</returns>
        public virtual Int64 GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
        {
            return -1;
        }

        /// <summary>
        /// Gets the row count for the criteria passed.
        /// </summary>
        /// <param name="sourceCriteria">Criteria specified by source.</param>
        /// <returns>Row count.</returns>
        public virtual Int64 GetTargetRowCount(string sourceCriteria)
        {
            return -1;
        }

        /// <summary>
        /// Gets a value indicating whether the use has selected
        /// any criteria.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <returns>Returns true if user has selected criteria.</returns>
        public virtual bool HasUserInput(OmniSearchData compositeData)
        {
            return true;
        }

        /// <summary>
        /// Called when the select all button has been called.
        /// </summary>
        /// <param name="sender">Control which raised event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void OnSelectAllClicked(object sender, OmniSearchEventArgs e)
        {
        }

        /// <summary>
        /// Called when the select none button has been called.
        /// </summary>
        /// <param name="sender">Control which raised event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void OnSelectNoneClicked(object sender, OmniSearchEventArgs e)
        {
        }

        /// <summary>
        /// Called when the select invert button has been called.
        /// </summary>
        /// <param name="sender">Control which raised event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void OnSelectInvertClicked(object sender, OmniSearchEventArgs e)
        {
        }

        /// <summary>
        /// Called when the include button has been called.
        /// </summary>
        /// <param name="sender">Control which raised event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void OnIncludeClicked(object sender, OmniSearchEventArgs e)
        {
        }

        /// <summary>
        /// Returns a value indicating whether a type is numeric.
        /// </summary>
        /// <param name="type">Type to check</param>
        /// <returns>Returns true if the type is numeric.</returns>
        public static bool IsNumericType(Type type)
        {
            TypeCode code = Type.GetTypeCode(type);
            // The TypeCode range runs from Char through Decimal, so Char counts as numeric and
            // Boolean, String and DateTime do not.
            if (code >= TypeCode.Char && code <= TypeCode.Decimal)
            {
                return true;
            }
            return false;
        }
    }
}
