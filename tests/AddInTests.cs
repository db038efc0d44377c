/*
 * Builds each document capture add-in, hosts its control on a shared page form, sends it XML
 * messages through Value, and checks the control's state and the events it raises. Host and
 * Notifier record each ControlAddIn event as "index:data". Tests read the index from the first
 * character and the XML payload from Substring(2), which works only while indices stay
 * single-digit. All work on the form and its controls goes through WindowThread.Run. xUnit makes a
 * new class instance for every test, so each test gets its own page, made in the constructor and
 * disposed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BindingFlags = System.Reflection.BindingFlags;
using System.Windows.Forms;
using System.Xml;
using Dalrodex.DocumentCapture.Dynamics.Nav;
using Dalrodex.DocumentCapture.Dynamics.Nav.Controls;
using Dalrodex.DocumentCapture.Dynamics.Nav.MessageBus;
using Dalrodex.DocumentCapture.Dynamics.Nav.Page;
using Lordenex.DocumentCapture.Dynamics.Nav;
using Lordenex.DocumentCapture.Dynamics.Nav.MessageBridge;
using Microsoft.Dynamics.Framework.UI;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Nav.Client.DataBinder;
using Xunit;

namespace DocumentCapture.Tests
{
    /// <summary>
    /// Each add-in hosted as the client stand-in hosts it: its control on a page window, its value
    /// set and its events heard.
    /// </summary>
    public class AddInTests : IDisposable
    {
        /// <summary>
        /// Every event raised by an add-in hosted through Host, in the order raised, written as
        /// index, colon, data.
        /// </summary>
        private readonly List<string> events = new List<string>();
        private Form page;

        public AddInTests()
        {
            WindowThread.Run(() => page = new Form());
        }

        /// <summary>
        /// Subscribes before the control joins the page, so nothing the add-in raises once it is
        /// placed or shown is missed. Returns the control so the test can inspect it.
        /// </summary>
        private Control Host(WinFormsControlAddInBase addIn)
        {
            ((IEventControlAddInDefinition)addIn).ControlAddIn += (index, data) => events.Add(index + ":" + data);
            page.Controls.Add(addIn.Control);
            return addIn.Control;
        }

        /// <summary>
        /// Returns the text of the Command element directly under the root, whatever the root is
        /// named. A payload without one makes SelectSingleNode return null, and reading InnerText
        /// then throws.
        /// </summary>
        private static string CommandOf(string data)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(data);
            return document.DocumentElement.SelectSingleNode("Command").InnerText;
        }

        [Fact]
        public void MatchInfoBarShowsTheCaptionsAndValuesOfSetInfo()
        {
            WindowThread.Run(() =>
            {
                // One SetInfo command carries four caption and value pairs. The bar must show them
                // as exactly eight child controls in this order, each caption before its value.
                MatchInfoBar bar = new MatchInfoBar();
                Control panel = Host(bar);

                bar.Value = "<Message><Command><Name>SetInfo</Name><Parameters><orderNoCaption>Order No.</orderNoCaption><orderNoValue>PO-1</orderNoValue>"
                    + "<amountToMatchCaption>To match</amountToMatchCaption><amountToMatchValue>100.00</amountToMatchValue><matchedAmountCaption>Matched</matchedAmountCaption>"
                    + "<matchedAmountValue>60.00</matchedAmountValue><matchDiffAmountCaption>Difference</matchDiffAmountCaption><matchDiffAmountValue>40.00</matchDiffAmountValue></Parameters></Command></Message>";

                Assert.Equal(new[] { "Order No.", "PO-1", "To match", "100.00", "Matched", "60.00", "Difference", "40.00" },
                    panel.Controls.Cast<Control>().Select(c => c.Text));
            });
        }

        [Fact]
        public void RadioButtonTakesItsCaptionAndValueAndReportsReadinessAndAPick()
        {
            WindowThread.Run(() =>
            {
                // Fully qualified because System.Windows.Forms, also imported, has its own
                // RadioButton.
                Dalrodex.DocumentCapture.Dynamics.Nav.Controls.RadioButton addIn = new Dalrodex.DocumentCapture.Dynamics.Nav.Controls.RadioButton();
                RadioButtonControl radio = (RadioButtonControl)Host(addIn);

                // Two commands in one message are applied in order: first the caption with its
                // bold flag, then the checked state.
                addIn.Value = "<Message><Command><Name>SetCaption</Name><Parameters><Caption>Purchase</Caption><CaptionBold>true</CaptionBold></Parameters></Command>"
                    + "<Command><Name>SetValue</Name><Parameters><Value>true</Value></Parameters></Command></Message>";
                Assert.Equal("Purchase", radio.Text);
                Assert.True(radio.Font.Bold);
                Assert.True(radio.Checked);
                // Applying these commands raises no event.
                Assert.Empty(events);

                // Showing the page makes the add-in report readiness once, as index 0 with empty
                // data.
                page.Show();
                Assert.Equal(new[] { "0:" }, events);

                // Unchecking through SetValue raises nothing, since after the click the log holds
                // only one more entry. The user's click checks the button and reports index 1 with
                // empty data.
                addIn.Value = "<Message><Command><Name>SetValue</Name><Parameters><Value>false</Value></Parameters></Command></Message>";
                Assert.False(radio.Checked);
                radio.PerformClick();
                Assert.True(radio.Checked);
                Assert.Equal(new[] { "0:", "1:" }, events);
            });
        }

        [Theory]
        [InlineData(typeof(DocDragAndDrop110))]
        [InlineData(typeof(DocDragAndDrop220))]
        [InlineData(typeof(DocDragAndDropHost110))]
        [InlineData(typeof(DocDragAndDropHost220))]
        public void DragAndDropShowsItsTextAndReportsVisibleAndDroppedFiles(Type addInType)
        {
            WindowThread.Run(() =>
            {
                // All four types go through one test body, so Value is set by reflection rather
                // than through a typed reference.
                WinFormsControlAddInBase addIn = (WinFormsControlAddInBase)Activator.CreateInstance(addInType);
                Control area = Host(addIn);

                addInType.GetProperty("Value").SetValue(addIn, "Drop documents here");
                Assert.Equal("Drop documents here", area.Text);

                // Showing the page gives exactly one event, at index 1, whose XML carries the
                // command Visible.
                page.Show();
                Assert.Single(events);
                Assert.StartsWith("1:", events[0]);
                Assert.Equal("Visible", CommandOf(events[0].Substring(2)));

                // OnDragDrop is protected, so it is invoked by reflection with a copy drop at
                // 10,10 carrying two paths as FileDrop, as if the user released files on the
                // control.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { "/scans/a.pdf", "/scans/b.tif" });
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(area, new object[] { new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy) });

                Assert.Equal(2, events.Count);
                // The second event is FilesDropped, with each dropped path as a File element under
                // root, in drop order.
                XmlDocument dropped = new XmlDocument();
                dropped.LoadXml(events[1].Substring(2));
                Assert.StartsWith("1:", events[1]);
                Assert.Equal("FilesDropped", CommandOf(events[1].Substring(2)));
                Assert.Equal(new[] { "/scans/a.pdf", "/scans/b.tif" }, dropped.SelectNodes("/root/File").Cast<XmlNode>().Select(n => n.InnerText));
            });
        }

        [Fact]
        public void EventNotifiersOnAChannelPassMessagesAndHearTheViewersBridge()
        {
            WindowThread.Run(() =>
            {
                // A fresh GUID as channel name keeps these notifiers from sharing a channel with
                // any others in the same process.
                string channel = Guid.NewGuid().ToString();
                List<string> first = new List<string>(), second = new List<string>(), other = new List<string>();
                EventNotifier notifier1 = Notifier(first), notifier2 = Notifier(second), notifier3 = Notifier(other);

                // Setting Value the first time joins the channel it names, and the notifier
                // reports SOCKETREADY at index 0. The first notifier gets nothing more when the
                // second one joins.
                notifier1.Value = channel;
                notifier2.Value = channel;
                notifier3.Value = Guid.NewGuid().ToString();
                Assert.Equal(new[] { "0:SOCKETREADY" }, first);

                // Once a notifier has joined, setting Value sends that text at index 0 to the
                // other notifiers on the channel. The sender does not hear its own message, so
                // first still holds one entry.
                notifier1.Value = "RefreshLines";
                Assert.Equal(new[] { "0:SOCKETREADY", "0:RefreshLines" }, second);
                Assert.Single(first);

                // A message raised through the Bridge singleton reaches every notifier on that
                // channel with the given index, 2 here, and none on another channel.
                Bridge.Instance.RaiseMessage(this, channel, 2, "FieldCaptured");
                Assert.Equal("2:FieldCaptured", first.Last());
                Assert.Equal("2:FieldCaptured", second.Last());
                Assert.Equal(new[] { "0:SOCKETREADY" }, other);

                // A socket that leaves while a message is delivered keeps none after it from
                // hearing that message.
                string bus = Guid.NewGuid().ToString();
                // A fresh bus name keeps these three sockets to themselves. Sending has no
                // handler, leaving disposes itself inside its own handler, and staying must still
                // hear the message exactly once.
                MessageBusSocket sending = new MessageBusSocket(bus), leaving = new MessageBusSocket(bus), staying = new MessageBusSocket(bus);
                List<string> heard = new List<string>();
                leaving.OnMessageReceived += (type, message) => leaving.Dispose();
                staying.OnMessageReceived += (type, message) => heard.Add(message);
                sending.RaiseMessage(0, "RefreshLines");
                Assert.Equal(new[] { "RefreshLines" }, heard);
            });
        }

        /// <summary>
        /// Works like Host, but logs into the list it is given, so each notifier's messages can be
        /// told apart.
        /// </summary>
        private EventNotifier Notifier(List<string> heard)
        {
            EventNotifier notifier = new EventNotifier();
            notifier.ControlAddIn += (index, data) => heard.Add(index + ":" + data);
            page.Controls.Add(notifier.Control);
            return notifier;
        }

        [Fact]
        public void PageHandleReportsTheActiveRecordOfASubpage()
        {
            WindowThread.Run(() =>
            {
                // Builds a card page on table 38 with a lines subpage on table 39. The page window
                // and its adapter are registered with WindowManagement before PageHandle is placed
                // on it.
                LogicalForm root = new LogicalForm("Purchase Invoice", new NavBindingManager { TableId = 38 });
                LogicalForm lines = new LogicalForm("Lines", new NavBindingManager { TableId = 39 });
                root.ChildForms.Add(lines);
                WindowManagement.Open(page, new CardFormAdapter(root));
                LogicalControl quantity = new LogicalControl { Name = "Quantity", ColumnBinder = new ColumnBinder { Name = "15" } };
                LogicalControl description = new LogicalControl { Name = "Description", ColumnBinder = new ColumnBinder { Name = "Description" } };

                Host(new PageHandle());
                lines.MoveTo(Row("PI-1", 10000), quantity);
                lines.MoveTo(Row("PI-1", 20000), quantity);
                lines.MoveTo(lines.BindingManager.CurrentRow, description);

                Assert.Equal(2, events.Count);
                XmlDocument record = new XmlDocument();
                record.LoadXml(events[1].Substring(2));
                Assert.Equal("ActiveRecordChanged", CommandOf(events[1].Substring(2)));
                Assert.Equal("Lines", record.SelectSingleNode("/root/ActivePageName").InnerText);
                // The position lists the key fields in key order, each as FieldN=0(value), with
                // the GUID value wrapped in braces. The table ID is the subpage's 39, not the
                // card's 38.
                Assert.Equal("Field3=0(PI-1),Field4=0(20000),Field9=0({a1})", record.SelectSingleNode("/root/ActiveRecordPosition").InnerText);
                Assert.Equal("39", record.SelectSingleNode("/root/ActiveTableID").InnerText);
            });
        }

        private static NavRowEntry Row(string documentNo, int lineNo)
        {
            // Key fields 3 (Code), 4 (Integer) and 9 (GUID), in that order; the GUID value is the
            // same on every row and Record stays empty.
            NavRowEntry row = new NavRowEntry();
            row.Keys.Add(new FieldInfo { FieldNo = 3, FieldType = "Code", FieldValue = documentNo });
            row.Keys.Add(new FieldInfo { FieldNo = 4, FieldType = "Integer", FieldValue = lineNo });
            row.Keys.Add(new FieldInfo { FieldNo = 9, FieldType = "GUID", FieldValue = "a1" });
            return row;
        }

        /// <summary>
        /// Disposing the page also disposes the add-in controls the tests added to it.
        /// </summary>
        public void Dispose()
        {
            WindowThread.Run(page.Dispose);
        }
    }
}
