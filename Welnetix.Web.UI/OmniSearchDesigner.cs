namespace Welnetix.Web.UI {
    using System.ComponentModel.Design;
    using System.Web.UI.Design.WebControls;

    /// <summary>
    /// Design-time support for the search controls: no resizing, and the smart tag of the
    /// OmniSearch control.
    /// </summary>
    public class OmniSearchDesigner : CompositeControlDesigner {

        private DesignerActionListCollection _actionList;

        public override bool AllowResize { get { return false; } }

        public override DesignerActionListCollection ActionLists {
            get {
                if (_actionList == null) {
                    _actionList = new DesignerActionListCollection();
                    _actionList.AddRange(base.ActionLists);
                    // The action list works on OmniSearch only; the engine and panels keep the base actions.
                    if (this.Component is OmniSearch) {
                        _actionList.Add(new OmniSearchDesignerActionList(this));
                    }
                }
                return _actionList;
            }
        }
    }
}
