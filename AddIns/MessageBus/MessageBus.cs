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
        /// <param name="socket"></param>
        public void AddSubscriber(MessageBusSocket socket)
        {
            // Bus itself is the lock object, so Add, Remove and Publish are serialized for all
            // channels, and no socket is added to a channel's list as it is dropped.
            lock (Bus)
            {
                if (!Bus.ContainsKey(socket.ChannelGuid))
                {
                    Bus.Add(socket.ChannelGuid, new ArrayList());
                }

                Bus[socket.ChannelGuid].Add(socket);
            }
        }

        /// <summary>
        /// Remove a Message Bus Socket from the Message Bus
        /// </summary>
        /// <param name="socket"></param>
        public void Unsubscribe(MessageBusSocket socket)
        {
            lock (Bus)
            {
                if (!Bus.ContainsKey(socket.ChannelGuid))
                {
                    return;
                }

                Bus[socket.ChannelGuid].Remove(socket);

                if (Bus[socket.ChannelGuid].Count == 0)
                {
                    // The last socket leaving drops the channel; a later subscriber on the same
                    // GUID gets a new list.
                    Bus.Remove(socket.ChannelGuid);
                }
            }
        }

        /// <summary>
        /// Deliver a Message Bus message. The Message Bus will loop through the Message Bus Sockets that are subscribed to the Channel, and deliver a message to all of them, except for the Message Bus Socket that is the sender of the message.
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="messageContent"></param>
        /// <param name="publisherSocket"></param>
        public void Publish(int messageType, string messageContent, MessageBusSocket publisherSocket)
        {
            lock (Bus)
            {
                if (!Bus.ContainsKey(publisherSocket.ChannelGuid))
                {
                    return;
                }

                // A copy, so that a socket leaving while the message is delivered moves no other
                // socket out of the loop's way.
                ArrayList subscribers = (ArrayList)Bus[publisherSocket.ChannelGuid].Clone();

                for (int i = 0; i < subscribers.Count; i++)
                {
                    MessageBusSocket subscriber = (MessageBusSocket)subscribers[i];

                    // Comparison is by reference, so the sender is skipped even if it subscribed
                    // more than once under the same channel.
                    if (subscriber != publisherSocket)
                    {
                        // Delivery follows subscription order, and a handler that throws stops
                        // delivery to the remaining sockets.
                        subscriber.DeliverMessage(messageType, messageContent);
                    }
                }
            }
        }
    }
}
