/*
 * Wraps one DocDragAndDrop instance as a WinForms control add-in. The host gets the control from
 * CreateControl, sets its string value through Value or the application-visible SourceValue, and
 * receives its events through ControlAddIn. CreateControl hooks the inner event before building
 * the control, and each time the add-in becomes visible it raises event index 1 with "Visible"
 * data.
 */
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using System.Windows.Forms;

namespace Dalrodex.DocumentCapture.Dynamics.Nav
{
    /// <summary>
    /// Hosts the document drag-and-drop control as a control add-in.
    /// </summary>
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.DocDragAndDrop220")]
    public class DocDragAndDrop220 : WinFormsControlAddInBase, IObjectControlAddInDefinition, IValueControlAddInDefinition<object>, IEventControlAddInDefinition
    {
        /// <summary>
        /// Occurs when the hosted control raises an event.
        /// </summary>
        public event ControlAddInEventHandler ControlAddIn;

        /// <summary>
        /// The single inner control that backs the value, the created control and the relayed
        /// events.
        /// </summary>
        DocDragAndDrop dad = new DocDragAndDrop();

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
                // A non-string value fails this cast with an InvalidCastException.
                dad.Value = (string)value;
            }
        }

        public bool HasValueChanged
        {
            get { return false; }
        }

        [ApplicationVisible]
        public string SourceValue
        {
            set
            {
                // Goes through Value, so the same string cast applies.
                Value = value;
            }
        }

        protected override void OnVisibleChanged(bool visible)
        {
            if (visible)
                ControlAddIn(1, new AddInEventHelper("Visible").GetData());
            base.OnVisibleChanged(visible);
        }

        protected override Control CreateControl()
        {
            // Subscribing before the control is built lets events raised during creation reach the
            // host too.
            this.dad.ControlAddInEvent += new DocDragAndDrop.NAVControlAddInEventHandler(dad_ControlAddInEvent);
            return dad.CreateControl();
        }

        void dad_ControlAddInEvent(int index, string data)
        {
            // Forwards index and data unchanged, so the host sees the inner control's own event
            // numbering.
            ControlAddIn(index, data);
        }
    }
}
