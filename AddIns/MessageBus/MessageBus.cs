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
        private static MessageBus m_MessageBus = new MessageBus();

        /// <summary>
        /// The static method to obtain the singleton of the Message Bus
        /// </summary>
        public static MessageBus Instance
        {
            get
            {
                // The instance is made once, when the class is first used.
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
            // Bus is static but is created in the instance constructor, which the static
            // initializer of m_MessageBus runs once.
            Bus = new Dictionary<string, ArrayList>();
        }

        /// <summary>
        /// Add a new Message Bus Socket to the Message Bus
        /// </summary>
        /// <param name="Socket"></param>
        public void AddSubscriber(MessageBusSocket Socket)
        {
            // Bus itself is the lock object, so Add, Remove and Publish are serialized for all
            // channels, and no socket is added to a channel's list as it is dropped.
            lock (Bus)
            {
                if (!Bus.ContainsKey(Socket.ChannelGuid))
                {
                    ArrayList NewArrayList = new ArrayList();
                    Bus.Add(Socket.ChannelGuid, NewArrayList);
                }

                Bus[Socket.ChannelGuid].Add(Socket);
            }
        }

        /// <summary>
        /// Remove a Message Bus Socket from the Message Bus
        /// </summary>
        /// <param name="Socket"></param>
        public void Unsubscribe(MessageBusSocket Socket)
        {
            lock (Bus)
            {
                if (!Bus.ContainsKey(Socket.ChannelGuid))
                {
                    return;
                }

                Bus[Socket.ChannelGuid].Remove(Socket);

                if (Bus[Socket.ChannelGuid].Count == 0)
                {
                    // The last socket leaving drops the channel; a later subscriber on the same
                    // GUID gets a new list.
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
            lock (Bus)
            {
                if (!Bus.ContainsKey(PublisherSocket.ChannelGuid))
                {
                    return;
                }

                // A copy, so that a socket leaving while the message is delivered moves no other
                // socket out of the loop's way.
                ArrayList BusArray = (ArrayList)Bus[PublisherSocket.ChannelGuid].Clone();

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
