/*
 * Acts as an invisible page add-in that joins a message bus channel and relays traffic both ways.
 * The first changed Value that parses as a GUID names the channel: a socket is opened on it, and
 * its messages, plus bridge messages for the same channel, are raised to the page as add-in
 * events, followed by a "SOCKETREADY" event. Every later changed Value is sent out through that
 * socket instead.
 */
using Dalrodex.DocumentCapture.Dynamics.Nav.MessageBus;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{

    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.ClientEventNotifier")]
    public class EventNotifier : StringControlAddInBase
    {
        /// <summary>
        /// Stays null until a Value parses as a GUID; once set, it is never replaced.
        /// </summary>
        private MessageBusSocket m_socket = null;

        public EventNotifier()
        {
        }

        private void socket_OnMessageReceived(int type, String message)
        {
            RaiseControlAddInEvent(type, message);
        }

        /// <summary>
        /// Zero size in every dimension, so the add-in takes no room on the page.
        /// </summary>
        protected override Control CreateControl()
        {
            Panel panel = new Panel();

            panel.BorderStyle = BorderStyle.None;
            panel.MinimumSize = new Size(0, 0);
            panel.MaximumSize = new Size(0, 0);
            panel.Size = new Size(0, 0);

            return panel;
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Setting the same string again does nothing, so it is neither resent nor
                // re-parsed.
                if (value != base.Value)
                {
                    base.Value = value;
                    if (m_socket == null)
                    {
                        try
                        {
                            // Parsed only to validate the value; a non-GUID is still stored but
                            // opens no socket, so a later GUID can still open one.
                            Guid g = new Guid(value);
                        }
                        catch
                        {
                            return;
                        }

                        m_socket = new MessageBusSocket(value);
                        m_socket.OnMessageReceived += socket_OnMessageReceived;
                        // The viewer's NotifyListner messages for this channel reach the page too.
                        MessageBridge.Bridge.Instance.OnMessageReceived += (sender, channel, type, message) => { if (channel == value) socket_OnMessageReceived(type, message); };
                        socket_OnMessageReceived(0, "SOCKETREADY");
                    }
                    else
                    {
                        // Once the socket exists, for example after a GUID and then "hello",
                        // "hello" goes out as a type 0 message rather than naming a new channel.
                        m_socket.RaiseMessage(0, value);
                    }
                }

            }
        }

        public override bool AllowCaptionControl
        {
            get
            {
                return false;
            }
        }

        public override bool HasValueChanged
        {
            get
            {
                return false;
            }
        }
    }
}
