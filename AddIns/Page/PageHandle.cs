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
    /// Invisible add-in that follows record changes on the host page's subpages and reports each
    /// one to the page as an XML event.
    /// </summary>
    [ControlAddInExport("Dalrodex.DocumentCapture.Dynamics.Nav.Page.EventListener")]
    public class PageHandle : WinFormsControlAddInBase, IObjectControlAddInDefinition, IValueControlAddInDefinition<object>, IEventControlAddInDefinition
    {

        private string currentValue = null;

        private LogicalForm rootLogicalForm;

        private Panel panel;

        private string LastActivePage;
        private string LastActivePosition;
        private int LastActiveTableID;

        #region IEventControlAddInDefinition
        public event ControlAddInEventHandler ControlAddIn;
        #endregion


        /// <summary>
        /// The panel is fixed at zero size so the add-in takes no room on the page; it exists only
        /// to find the hosting form.
        /// </summary>
        protected override Control CreateControl()
        {
            panel = new Panel();
            panel.BorderStyle = BorderStyle.None;
            panel.MinimumSize = new System.Drawing.Size(0, 0);
            panel.MaximumSize = new System.Drawing.Size(0, 0);
            panel.Size = new System.Drawing.Size(0, 0);

            // The form hierarchy is unknown until the panel is parented, so hooking waits for
            // ParentChanged.
            panel.ParentChanged += new System.EventHandler(Panel_ParentChanged);

            return panel;
        }

        private void Panel_ParentChanged(object sender, EventArgs e)
        {
            AttachToNAVFormEvents();
        }


        private bool eventHandlersIsAttached = false;

        private void AttachToNAVFormEvents()
        {
            // Handlers are hooked once only; a second pass would subscribe every subpage again and
            // send each message twice.
            if (eventHandlersIsAttached) return;

            // Only the frontmost open form is hooked, and only when it is the form holding this
            // panel; otherwise the attempt waits for a later call.
            if (panel.TopLevelControl != (Microsoft.Dynamics.Framework.UI.WinForms.WindowManagement.ZOrderedOpenForms())[0]) return;

            LogicalFormAdapterBase mainform = Microsoft.Dynamics.Framework.UI.WinForms.WindowManagement.LookupFormAdapter((Microsoft.Dynamics.Framework.UI.WinForms.WindowManagement.ZOrderedOpenForms())[0]);

            rootLogicalForm = mainform.LogicalForm;
            rootLogicalForm.ActiveControlChanged += new System.EventHandler<Microsoft.Dynamics.Framework.UI.ActiveControlChangedEventArgs>(this.RootLogicalForm_ActiveControlChanged);
            // Subpage subscriptions that throw are skipped so the remaining subpages still get
            // hooked.
            foreach (LogicalForm f1 in mainform.LogicalForm.ChildForms)
            {
                try
                {
                    f1.RowChanged += new System.EventHandler<Microsoft.Dynamics.Framework.UI.CurrentRowChangeEventArgs>(this.F_RowChanged);
                    f1.ActiveControlChanged += new System.EventHandler<Microsoft.Dynamics.Framework.UI.ActiveControlChangedEventArgs>(this.F_ActiveControlChanged);
                }
                catch
                {
                }
            }
            eventHandlersIsAttached = true;

        }

        /// <summary>
        /// Root focus changes that don't move the row are reported only when the page differs from
        /// the last one reported, so switching back to a page resends its record.
        /// </summary>
        private void RootLogicalForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            LogicalForm lf = (LogicalForm)sender;
            if (!e.HasRowChanged)
            {
                if ((lf.Name != LastActivePage))
                {
                    this.SendActiveRecordChange(sender);
                }
            }
        }

        private void F_RowChanged(object sender, CurrentRowChangeEventArgs e)
        {
            // Reports only a move between two existing rows, never onto a draft (new) row or one
            // being deleted.
            if (e.OldValue != null & e.NewValue != null && e.NewValue.Draft == false && e.NewValue.Deleting == false)
            {
                this.SendActiveRecordChange(sender);
            }
        }

        private void F_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            this.SendActiveRecordChange(sender);
        }

        /// <summary>
        /// Sends page name, key position and table number, but only when a row exists and the
        /// active control's column binder name parses as an integer; otherwise it just records the
        /// page name.
        /// </summary>
        private void SendActiveRecordChange(object sender)
        {
            try
            {
                LogicalForm lf = (LogicalForm)sender;

                var currentRowEntry = lf.BindingManager.CurrentRow.AsNavRowEntry();
                string Position = "";
                string CurrentPage = "";
                int CurrentTableID = 0;
                int rPos = 0;

                if (currentRowEntry != null && lf.ActiveControl != null && Int32.TryParse(lf.ActiveControl.ColumnBinder.Name, out rPos))
                {
                    CurrentPage = lf.Name;
                    Position = currentRowEntry.GetPosition();
                    CurrentTableID = lf.BindingManager.GetTableID();

                    XmlDocument dataEntry = this.CreateXmlDocument("ActiveRecordChanged");
                    XmlHelper.SetNodeValue(dataEntry, dataEntry.DocumentElement, "ActivePageName", CurrentPage);
                    XmlHelper.SetNodeValue(dataEntry, dataEntry.DocumentElement, "ActiveRecordPosition", Position);
                    XmlHelper.SetNodeValue(dataEntry, dataEntry.DocumentElement, "ActiveTableID", CurrentTableID);
                    // Event id 1 carries the XML text of the message document.
                    if (this.ControlAddIn != null)
                        this.ControlAddIn(1, dataEntry.InnerXml);
                }
                else
                {
                    LastActivePage = lf.Name;
                    return;
                }

                // The last page is updated on both paths, so the root-level page comparison uses
                // whatever page was seen last.
                LastActivePage = lf.Name;
                LastActivePosition = Position;
                LastActiveTableID = CurrentTableID;
            }
            catch (Exception)
            {
            }
        }



        #region ValueControlAddInDefinition
        /// <summary>
        /// Setting a new non-empty string triggers another hook attempt; null, empty or unchanged
        /// values are ignored.
        /// </summary>
        object IValueControlAddInDefinition<object>.Value
        {
            get { return currentValue; }
            set
            {
                if ((value is string) && (!string.IsNullOrEmpty(value as string)) && (((string)value) != currentValue))
                {
                    currentValue = (string)value;
                    ProcessNAVMessage();
                }

            }
        }


        /// <summary>
        /// Always false, so the host never reads the value back as changed.
        /// </summary>
        public bool HasValueChanged
        {
            get { return (false); }
        }

        private void ProcessNAVMessage()
        {
            this.AttachToNAVFormEvents();
        }

        /// <summary>
        /// Builds a root element with a Command child; later fields are added as siblings of
        /// Command.
        /// </summary>
        private XmlDocument CreateXmlDocument(string command)
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration newChild = document.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            document.PreserveWhitespace = false;
            XmlNode node = document.CreateElement("root");
            document.AppendChild(node);
            // The declaration must come before the root element, so it is inserted ahead of it
            // after the root is added.
            document.InsertBefore(newChild, node);
            XmlHelper.SetNodeValue(document, document.DocumentElement, "Command", command);
            return document;
        }
        #endregion

    }

}
