/*
 * A single lazily created Bridge relays each message passed to RaiseMessage, with its channel,
 * type and text, to every handler attached to OnMessageReceived on Instance.
 */
namespace Lordenex.DocumentCapture.Dynamics.Nav.MessageBridge
{
    public class Bridge
    {
        public delegate void OnMessageReceivedEventHandler(object sender, string channel, int type, string message);
        public event OnMessageReceivedEventHandler OnMessageReceived;

        private static Bridge m_instance = null;

        public static string ID
        {
            get;
            set;
        }

        private Bridge()
        {
            // ID is static, so it gets a new GUID string when Instance is first read, and it stays
            // null until then unless a caller sets it.
            ID = System.Guid.NewGuid().ToString();
        }

        public static Bridge Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new Bridge();

                return m_instance;
            }
        }

        public void RaiseMessage(object sender, string channel, int type, string message)
        {
            // With no subscribers the message is dropped without error.
            if (OnMessageReceived == null)
                return;
            OnMessageReceived(sender, channel, type, message);
        }
    }
}
