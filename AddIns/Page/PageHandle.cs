/*
 * Control add-in that shows a zero-size panel and reports the user's current page and record to
 * the host. Once the panel sits in the frontmost open window, it subscribes to that window's root
 * logical form and its child forms, either on a parent change or when the host sets a new string
 * value. Active-control and row changes then lead to SendActiveRecordChange. That method builds an
 * XML message with page name, record position and table ID, and raises ControlAddIn with id 1. The
 * last page name is kept between calls, so the root form only reports when the user moves to a
 * different page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Lordenex.Xml;
using Microsoft.Dynamics.Framework.UI;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.Windows;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Nav.Client.DataBinder;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.Page
{
    /// <summary>
    /// The exported name is the one the host registers this add-in under.
    /// </summary>
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.Page.EventListener")]
    public class PageHandle : WinFormsControlAddInBase, IObjectControlAddInDefinition, IValueControlAddInDefinition<object>, IEventControlAddInDefinition
    {

        /// <summary>
        /// The last string accepted from the host. A repeated identical value is ignored by the
        /// Value setter.
        /// </summary>
        private string currentValue = null;

        private LogicalForm rootLogicalForm;

        private Panel panel;

        /// <summary>
        /// LastActivePage is compared in RootLogicalForm_ActiveControlChanged and updated on every
        /// SendActiveRecordChange call that does not throw.
        /// </summary>
        private string LastActivePage;
        private string LastActivePosition;
        private int LastActiveTableID;

        #region IEventControlAddInDefinition
        public event ControlAddInEventHandler ControlAddIn;
        #endregion


        /// <summary>
        /// The panel has zero size, so it takes no visible space. Its top-level window is only
        /// known after the host places it, which is why attaching waits for ParentChanged.
        /// </summary>
        protected override Control CreateControl()
        {
            panel = new Panel();
            panel.BorderStyle = BorderStyle.None;
            panel.MinimumSize = new Size(0, 0);
            panel.MaximumSize = new Size(0, 0);
            panel.Size = new Size(0, 0);

            panel.ParentChanged += new EventHandler(Panel_ParentChanged);

            return panel;
        }

        private void Panel_ParentChanged(object sender, EventArgs e)
        {
            AttachToNAVFormEvents();
        }


        /// <summary>
        /// Set only after a successful attach, so failed or premature attempts are retried on the
        /// next parent change or value set.
        /// </summary>
        private bool eventHandlersIsAttached = false;

        private void AttachToNAVFormEvents()
        {
            if (eventHandlersIsAttached) return;

            // Leaves the flag false when the panel does not belong to the frontmost open form, so
            // nothing is attached to another window.
            if (panel.TopLevelControl != WindowManagement.ZOrderedOpenForms()[0]) return;

            LogicalFormAdapterBase mainform = WindowManagement.LookupFormAdapter(WindowManagement.ZOrderedOpenForms()[0]);

            rootLogicalForm = mainform.LogicalForm;
            rootLogicalForm.ActiveControlChanged += new EventHandler<ActiveControlChangedEventArgs>(this.RootLogicalForm_ActiveControlChanged);
            // Each child form gets its own try block, so one form that fails to subscribe does not
            // stop the others. The root form only gets ActiveControlChanged.
            foreach (LogicalForm childForm in mainform.LogicalForm.ChildForms)
            {
                try
                {
                    childForm.RowChanged += new EventHandler<CurrentRowChangeEventArgs>(this.ChildForm_RowChanged);
                    childForm.ActiveControlChanged += new EventHandler<ActiveControlChangedEventArgs>(this.ChildForm_ActiveControlChanged);
                }
                catch
                {
                }
            }
            eventHandlersIsAttached = true;

        }

        private void RootLogicalForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            LogicalForm logicalForm = (LogicalForm)sender;
            // Reports only when the row stayed the same and the form differs from the last
            // reported page, so repeated focus moves within one page send nothing.
            if (!e.HasRowChanged)
            {
                if (logicalForm.Name != LastActivePage)
                {
                    this.SendActiveRecordChange(sender);
                }
            }
        }

        private void ChildForm_RowChanged(object sender, CurrentRowChangeEventArgs e)
        {
            // Skips the first row assignment (OldValue null), new unsaved rows and rows being
            // deleted.
            if (e.OldValue != null && e.NewValue != null && e.NewValue.Draft == false && e.NewValue.Deleting == false)
            {
                this.SendActiveRecordChange(sender);
            }
        }

        private void ChildForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            this.SendActiveRecordChange(sender);
        }

        private void SendActiveRecordChange(object sender)
        {
            // Any exception ends the call without raising the event and without updating the
            // last-active fields.
            try
            {
                LogicalForm logicalForm = (LogicalForm)sender;

                var currentRowEntry = logicalForm.BindingManager.CurrentRow.AsNavRowEntry();
                string position = "";
                string currentPage = "";
                int currentTableID = 0;
                int fieldNo = 0;

                // Requires a current row, an active control, and a column binder name that parses
                // as an integer. A binder named "5" passes, while a non-numeric name only updates
                // LastActivePage and sends nothing.
                if (currentRowEntry != null && logicalForm.ActiveControl != null && Int32.TryParse(logicalForm.ActiveControl.ColumnBinder.Name, out fieldNo))
                {
                    currentPage = logicalForm.Name;
                    position = currentRowEntry.GetPosition();
                    currentTableID = logicalForm.BindingManager.GetTableID();

                    // Produces root/Command = "ActiveRecordChanged" plus ActivePageName,
                    // ActiveRecordPosition and ActiveTableID children.
                    XmlDocument dataEntry = this.CreateXmlDocument("ActiveRecordChanged");
                    XmlHelper.SetNodeValue(dataEntry, dataEntry.DocumentElement, "ActivePageName", currentPage);
                    XmlHelper.SetNodeValue(dataEntry, dataEntry.DocumentElement, "ActiveRecordPosition", position);
                    // The int overload writes a table ID of 0 as empty text.
                    XmlHelper.SetNodeValue(dataEntry, dataEntry.DocumentElement, "ActiveTableID", currentTableID);
                    if (this.ControlAddIn != null)
                        this.ControlAddIn(1, dataEntry.InnerXml);
                }
                else
                {
                    LastActivePage = logicalForm.Name;
                    return;
                }

                LastActivePage = logicalForm.Name;
                LastActivePosition = position;
                LastActiveTableID = currentTableID;
            }
            catch (Exception)
            {
            }
        }



        #region ValueControlAddInDefinition
        object IValueControlAddInDefinition<object>.Value
        {
            get { return currentValue; }
            set
            {
                // Only a non-empty string that differs from the current value is stored and
                // triggers attaching.
                if (value is string text && !string.IsNullOrEmpty(text) && text != currentValue)
                {
                    currentValue = text;
                    ProcessNAVMessage();
                }

            }
        }


        /// <summary>
        /// Always false.
        /// </summary>
        public bool HasValueChanged
        {
            get { return false; }
        }

        /// <summary>
        /// The message text itself is not read here. Receiving it only serves as another chance to
        /// attach to the form events.
        /// </summary>
        private void ProcessNAVMessage()
        {
            this.AttachToNAVFormEvents();
        }

        /// <summary>
        /// Creates a "root" element with an XML declaration inserted before it and a Command child
        /// holding the given command.
        /// </summary>
        private XmlDocument CreateXmlDocument(string command)
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            document.PreserveWhitespace = false;
            XmlNode node = document.CreateElement("root");
            document.AppendChild(node);
            document.InsertBefore(declaration, node);
            XmlHelper.SetNodeValue(document, document.DocumentElement, "Command", command);
            return document;
        }
        #endregion

    }

}
