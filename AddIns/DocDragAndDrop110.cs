/*
 * Wraps a DocDragAndDrop instance as a string control add-in 110 pixels high, passing Value
 * straight through to it and forwarding each event it raises to the host unchanged.
 */
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;

using System.Windows.Forms;
using static Dalrodex.DocumentCapture.Dynamics.Nav.DocDragAndDrop;

namespace Dalrodex.DocumentCapture.Dynamics.Nav
{
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.DocDragAndDrop110")]
    public class DocDragAndDrop110 : StringControlAddInBase, IStringControlAddInDefinition
    {
        /// <summary>
        /// One instance serves the add-in's whole lifetime, so Value reads and writes it even
        /// before CreateControl runs.
        /// </summary>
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
            set
            {
                // Write-only, so the host can set the value but not read it here; it goes through
                // Value into dad.
                Value = value;
            }
        }

        protected override void OnVisibleChanged(bool visible)
        {
            // Event 1 is raised only on becoming visible, never when hidden.
            if (visible) base.RaiseControlAddInEvent(1, new AddInEventHelper("Visible").GetData());
            base.OnVisibleChanged(visible);
        }

        protected override Control CreateControl()
        {
            // Subscribed here, so events dad raises before this runs are not forwarded, and each
            // call adds another handler.
            dad.ControlAddInEvent += new NAVControlAddInEventHandler(dad_ControlAddInEvent);
            dad.Height = 110;
            return dad.CreateControl();
        }

        private void dad_ControlAddInEvent(int index, string data)
        {
            base.RaiseControlAddInEvent(index, data);
        }
    }
}
