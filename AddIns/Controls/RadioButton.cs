/*
 * Hosts a radio-button control in a Dynamics NAV page and drives it with XML command messages. NAV
 * assigns Value, and the setter stores the string and at once applies each SetCaption or SetValue
 * command to the control built in CreateControl. Events from that control are passed on to NAV
 * unchanged. A ready event is raised whenever the add-in becomes visible.
 */
using Lordenex.Xml;
using Dalrodex.DocumentCapture.Dynamics.Nav.Controls;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using System;
using System.Xml;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.Controls
{
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.Page.Controls.RadioButton")]
    public class RadioButton : StringControlAddInBase, IStringControlAddInDefinition
    {
        /// <summary>
        /// Holds the last raw message exactly as NAV sent it, and the getter returns it unparsed.
        /// </summary>
        private string SourceValue;
        RadioButtonControl control;

        public override bool AllowCaptionControl { get { return false; } }

        public override string Value
        {
            get
            {
                return SourceValue;
            }
            set
            {
                SourceValue = value;

                // Commands are applied on every assignment, even when the same text is set again.
                ProcessNAVMessage();
            }
        }

        protected override void OnVisibleChanged(bool visible)
        {
            // This runs on each change to visible, not only the first, so NAV can receive the
            // ready event more than once.
            if (visible)
                RaiseControlAddInEvent((int)EventType.ControlAddInReady, "");
            base.OnVisibleChanged(visible);
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            control = new RadioButtonControl();
            control.ControlAddInEvent += new RadioButtonControl.NAVControlAddInEventHandler(Control_ControlAddInEvent);
            return control;
        }

        void Control_ControlAddInEvent(int index, string data)
        {
            RaiseControlAddInEvent(index, data);
        }

        /// <summary>
        /// Expects a root element whose direct Command children each hold a Name and a Parameters
        /// element, e.g.
        /// &lt;Msg&gt;&lt;Command&gt;&lt;Name&gt;SetValue&lt;/Name&gt;&lt;Parameters&gt;&lt;Value&gt;true&lt;/Value&gt;&lt;/Parameters&gt;&lt;/Command&gt;&lt;/Msg&gt;.
        /// Commands run in document order, and unknown names are skipped. Any exception silently
        /// ends processing, but commands already applied stay in place.
        /// </summary>
        private void ProcessNAVMessage()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(Value);
                XmlNodeList nodeList = xmlDoc.DocumentElement.SelectNodes("Command");
                foreach (XmlNode node in nodeList)
                {
                    string commandName = XmlHelper.GetNodeStringValue(node, "Name");
                    XmlNode paramsNode = node.SelectSingleNode("Parameters");
                    switch (commandName)
                    {
                        case "SetCaption":
                            control.Caption = XmlHelper.GetNodeStringValue(paramsNode, "Caption");
                            // A missing CaptionBold element reads as false, so leaving it out
                            // clears bold.
                            control.CaptionBold = XmlHelper.GetNodeBoolValue(paramsNode, "CaptionBold");
                            break;
                        case "SetValue":
                            control.Value = XmlHelper.GetNodeBoolValue(paramsNode, "Value");
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
