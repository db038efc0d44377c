/*
 * Wraps a DocDragAndDrop control as a string-valued control add-in. Value reads and writes the
 * inner control's value, SourceValue sets it from application code, and events from the inner
 * control go back to the host unchanged.
 */
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using System.Windows.Forms;

namespace Dalrodex.DocumentCapture.Dynamics.Nav
{
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.DocDragAndDrop110")]
    public class DocDragAndDropHost110 : StringControlAddInBase
    {
        DocDragAndDrop dad = new DocDragAndDrop();

        public override bool AllowCaptionControl
        {
            get
            {
                return false;
            }
        }

        public override string Value
        {
            get
            {
                return dad.Value;
            }
            set
            {
                dad.Value = value;
            }
        }

        [ApplicationVisible]
        public string SourceValue
        {
            set { Value = value; }
        }

        protected override void OnVisibleChanged(bool visible)
        {
            // Event index 1 with the Visible data is raised only when the control turns visible,
            // before the base class handles the change.
            if (visible)
                this.RaiseControlAddInEvent(1, new AddInEventHelper("Visible").GetData());

            base.OnVisibleChanged(visible);
        }

        protected override Control CreateControl()
        {
            // Events are relayed only after the host asks for the control, and the inner control
            // is fixed at 110 high.
            dad.ControlAddInEvent += new DocDragAndDrop.NAVControlAddInEventHandler(dad_ControlAddInEvent);
            dad.Height = 110;
            return dad.CreateControl();
        }

        private void dad_ControlAddInEvent(int index, string data)
        {
            this.RaiseControlAddInEvent(index, data);
        }
    }
}
