using System;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.MessageBus
{
    /// <summary>
    /// The API to connect to a Message Bus and pass messages to other connected Message Bus Sockets
    /// </summary>
    public class MessageBusSocket : IDisposable
    {
        /// <summary>
        /// The Channel GUID to which the Message Bus Socket is connected
        /// </summary>
        public string ChannelGuid { get; set; }

        /// <summary>
        /// Instantiate the Message Bus Socket and connect to the specified Channel GUID
        /// </summary>
        /// <param name="channelGuid"></param>
        public MessageBusSocket(string channelGuid)
        {
            // The channel is set before subscribing because AddSubscriber files the socket under
            // this value; changing ChannelGuid later leaves it filed under the old key, so Publish
            // and Unsubscribe look in the wrong channel.
            this.ChannelGuid = channelGuid;

            MessageBus.Instance.AddSubscriber(this);
        }

        /// <summary>
        /// The event handler where the caller should attach a method for receiving messages
        /// </summary>
        public event OnMessageReceivedEventHandler OnMessageReceived;

        /// <summary>
        /// The delegate for the event where the message receivers should bind their method for processing the received messages
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public delegate void OnMessageReceivedEventHandler(int type, string message);

        /// <summary>
        /// For internal use only, called by the Message Bus to deliver the message to the Message Bus Socket
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public void DeliverMessage(int type, string message)
        {
            // The handler is copied to a local so the null check and the call use the same
            // delegate even if a subscriber detaches in between.
            OnMessageReceivedEventHandler handler = OnMessageReceived;
            if (handler != null)
            {
                // Runs on the sender's thread while the bus holds its lock, so a slow handler
                // delays every channel.
                handler(type, message);
            }
        }

        /// <summary>
        /// Send a message to the Message Bus, to be delivered to other Message Bus Sockets, behind the channel
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public void RaiseMessage(int type, string message)
        {
            // The socket itself is passed so the bus can skip it; a socket with no channel entry
            // sends nothing.
            MessageBus.Instance.Publish(type, message, this);
        }

        /// <summary>
        /// Dispose of the Message Bus Socket to disconnect from the Message Bus
        /// </summary>
        public void Dispose()
        {
            // Calling Dispose twice has no further effect, because the socket is already out of
            // its channel or the channel is gone.
            MessageBus.Instance.Unsubscribe(this);
        }
    }
}
