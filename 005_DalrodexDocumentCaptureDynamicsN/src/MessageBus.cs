using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.MessageBus
{
    /// <summary>
    /// The Message Bus class that manages the communication between Message Bus Sockets behind a Channel, based on the Channel GUID of the Message Bus Sockets.
    /// </summary>
    public class MessageBus
    {
        private static MessageBus m_MessageBus;

        /// <summary>
        /// The static method to obtain the singleton of the Message Bus
        /// </summary>
        public static MessageBus Instance
        {
            get
            {
                // The instance is created lazily and without a lock.
                if (m_MessageBus == null)
                {
                    m_MessageBus = new MessageBus();
                }

                return m_MessageBus;
            }
        }

        private static Dictionary<string, ArrayList> Bus;

        /// <summary>
        /// Instantiates the Instance of the Message Bus
        /// </summary>
        private MessageBus()
        {
            // Bus is static but is created in the instance constructor, so it exists only after
            // Instance has been read once.
            Bus = new Dictionary<string, ArrayList>();
        }

        /// <summary>
        /// Add a new Message Bus Socket to the Message Bus
        /// </summary>
        /// <param name="Socket"></param>
        public void AddSubscriber(MessageBusSocket Socket)
        {
            if (!Bus.ContainsKey(Socket.ChannelGuid))
            {
                ArrayList NewArrayList = new ArrayList();
                Bus.Add(Socket.ChannelGuid, NewArrayList);
            }
            
            // The channel's list is both the lock object and the stored value, so locking it
            // serializes Add, Remove and Publish for that channel only.
            lock (Bus[Socket.ChannelGuid])
            {
                Bus[Socket.ChannelGuid].Add(Socket);
            }
        }

        /// <summary>
        /// Remove a Message Bus Socket from the Message Bus
        /// </summary>
        /// <param name="Socket"></param>
        public void Unsubscribe(MessageBusSocket Socket)
        {
            if (!Bus.ContainsKey(Socket.ChannelGuid))
            {
                return;
            }

            lock (Bus[Socket.ChannelGuid])
            {
                Bus[Socket.ChannelGuid].Remove(Socket);

                if (Bus[Socket.ChannelGuid].Count == 0)
                {
                    // The last socket leaving drops the channel; a later subscriber on the same
                    // GUID gets a new list and a new lock object.
                    Bus.Remove(Socket.ChannelGuid);
                }
            }
        }

        /// <summary>
        /// Deliver a Message Bus message. The Message Bus will loop through the Message Bus Sockets that are subscribed to the Channel, and deliver a message to all of them, except for the Message Bus Socket that is the sender of the message.
        /// </summary>
        /// <param name="MessageType"></param>
        /// <param name="MessageContent"></param>
        /// <param name="PublisherSocket"></param>
        public void Publish(int MessageType, string MessageContent, MessageBusSocket PublisherSocket)
        {
           if (!Bus.ContainsKey(PublisherSocket.ChannelGuid))
            {
                return;
            }

            lock (Bus[PublisherSocket.ChannelGuid])
            {
                ArrayList BusArray = Bus[PublisherSocket.ChannelGuid];

                for (int i = 0; i < BusArray.Count; i++)
                {
                    MessageBusSocket Subscriber = (MessageBusSocket)BusArray[i];

                    // Comparison is by reference, so the sender is skipped even if it subscribed
                    // more than once under the same channel.
                    if (Subscriber != PublisherSocket)
                    {
                        // Delivery follows subscription order, and a handler that throws stops
                        // delivery to the remaining sockets.
                        Subscriber.DeliverMessage(MessageType, MessageContent);
                    }
                }
            }
        }
    }
}
