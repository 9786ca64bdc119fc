/*
 * Design-time support for the composite control: resizing is turned off, and the smart-tag action
 * lists combine the base designer's lists with an OmniSearchDesignerActionList for this designer.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{ // namespace
    internal class OmniSearchDesigner : CompositeControlDesigner
    { // OmniSearchDesigner
        override public bool AllowResize { get { return false; } }

        private DesignerActionListCollection _actionList;

        public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built once, on first access, and the cached instance is
                // returned after that.
                if (_actionList == null)
                {
                    _actionList = new DesignerActionListCollection();
                    _actionList.AddRange(base.ActionLists);

                    _actionList.Add(new OmniSearchDesignerActionList(this));
                }

                return _actionList;
            }
        }
    } // class
} // namespace
