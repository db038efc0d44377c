using System;
using System.Drawing;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.Controls
{
    /// <summary>
    /// The radio button that the RadioButton add-in shows. A pick by the user is sent to the page
    /// as the Clicked event.
    /// </summary>
    public class RadioButtonControl : System.Windows.Forms.RadioButton
    {
        public delegate void NAVControlAddInEventHandler(int index, string data);

        public event NAVControlAddInEventHandler ControlAddInEvent;

        public RadioButtonControl()
        {
            AutoSize = true;
        }

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool CaptionBold
        {
            get { return Font.Bold; }
            set { Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular); }
        }

        public bool Value
        {
            get { return Checked; }
            set { Checked = value; }
        }

        /// <summary>
        /// Raised by a click or the space key, not when the page sets Value.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ControlAddInEvent != null)
                ControlAddInEvent((int)EventType.Clicked, string.Empty);
        }
    }
}
