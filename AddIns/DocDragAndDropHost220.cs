/*
 * Wraps the same DocDragAndDrop control as an object-valued add-in that implements the value
 * interface directly. Value casts incoming objects to string, HasValueChanged always reports
 * false, and events from the inner control are relayed through the ControlAddIn event instead of a
 * base-class method.
 */
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using System.Windows.Forms;

namespace Dalrodex.DocumentCapture.Dynamics.Nav
{
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.DocDragAndDrop220")]
    public class DocDragAndDropHost220 : WinFormsControlAddInBase, IObjectControlAddInDefinition
    {
        DocDragAndDrop dad = new DocDragAndDrop();

        public event ControlAddInEventHandler ControlAddIn;

        public override bool AllowCaptionControl
        {
            get
            {
                return false;
            }
        }

        public object Value
        {
            get
            {
                return dad.Value;
            }
            set
            {
                // Any value that is not a string makes this cast throw InvalidCastException, while
                // null passes through as a null string.
                dad.Value = (string) value;
            }
        }

        public bool HasValueChanged
        {
            get
            {
                return false;
            }
        }

        [ApplicationVisible]
        public string SourceValue
        {
            set { Value = value; }
        }

        protected override void OnVisibleChanged(bool visible)
        {
            if (visible)
                ControlAddIn.Invoke(1, new AddInEventHelper("Visible").GetData());

            base.OnVisibleChanged(visible);
        }

        protected override Control CreateControl()
        {
            // No height is set here, so the inner control's height is left as it is.
            dad.ControlAddInEvent += new DocDragAndDrop.NAVControlAddInEventHandler(dad_ControlAddInEvent);
            return dad.CreateControl();
        }

        private void dad_ControlAddInEvent(int index, string data)
        {
            ControlAddIn.Invoke(index, data);
        }
    }
}
