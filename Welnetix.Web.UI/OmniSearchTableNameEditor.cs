/*
 * A design-time property editor that shows the table-name picker control as a resizable drop-down
 * beneath the property grid entry. It passes the edited component and the current value to the
 * picker and returns the name chosen there.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;

namespace Welnetix.Web.UI {
    public class OmniSearchTableNameEditor : UITypeEditor 
    {
        public override bool IsDropDownResizable { get { return true; } }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
        {
            // The drop-down style is offered only when a context exists; otherwise the base style
            // applies.
            if (context != null) return UITypeEditorEditStyle.DropDown;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null) {

                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (edSvc != null) {

                    OmniSearchTableNameControl ctl = new OmniSearchTableNameControl(edSvc);
                    ctl.Instance = context.Instance;
                    // The current value is cast to String, so a value of any other type throws
                    // here.
                    ctl.TableName = (String) value;
                    // Blocks until the drop-down closes, so TableName read next holds the user's
                    // choice.
                    edSvc.DropDownControl(ctl);
                    return ctl.TableName;
                }
            }
            // Without a context, instance, provider or editor service, the value is handed to the
            // base editor.
            return base.EditValue(context, provider, value);
        }
    }
}
