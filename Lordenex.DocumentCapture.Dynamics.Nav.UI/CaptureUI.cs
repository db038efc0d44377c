/*
 * Hosts a WPF document viewer inside a WinForms ElementHost as a client add-in. It shows TIFF,
 * JPEG, PNG and BMP images, PDFs rendered to PNG, and web pages, and lets the user capture
 * rectangular areas for document fields. The host page drives it by writing XML to Value:
 * ProcessNAVMessage runs each Command element in order. Viewer events go back through the
 * ControlAddIn event, either as a bare word or as XML from CreateXmlDocument. Once SetConfig names
 * the header and line child forms, the add-in watches the front-most form's grids and starts or
 * stops capture as focus moves. m_imageStream being non-null gates every capture, draw and scroll
 * call.
 */
namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    using System;
    using Microsoft.Dynamics.Framework.UI.Extensibility;
    using System.Collections.Generic;
    using System.Windows;
    using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
    using System.Windows.Forms.Integration;
    using Microsoft.Dynamics.Framework.UI;
    using System.Linq;
    using Microsoft.Dynamics.Framework.UI.Windows;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Dynamics.Framework.UI.WinForms;

    using Microsoft.Dynamics.Nav.Client.DataBinder;
    using System.IO;
    using Lordenex.Xml;
    using System.Windows.Media.Imaging;
    using System.Reflection;
    using Lordenex.DocumentCapture.Dynamics.Nav.MessageBridge;
    using Lordenex.DocumentCapture.Dynamics.Nav.Shared;
    using System.Drawing;
    using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
    using System.Windows.Media;
    
    
    /// <summary>
    /// The ERP client add-in framework finds this add-in by the exported name. Messages go to the
    /// host in the two forms of MessageTypeEnum: SingleString sends a plain command word and
    /// XmlString an XML document built by CreateXmlDocument.
    /// </summary>
    [ControlAddInExportAttribute("Lordenex.DocumentCapture.Dynamics.Nav.UI")]
    public class CaptureUI : WinFormsControlAddInBase, IObjectControlAddInDefinition, IValueControlAddInDefinition<object>, IEventControlAddInDefinition
    {
        /// <summary>
        /// Used only in LoadImageFromFile, where it renders a PDF's pages into a single bitmap.
        /// </summary>
        private readonly PDF m_Pdf = new PDF();
        /// <summary>
        /// Last accepted zoom percentage; the ZoomPct setter ignores zero and negative values, so
        /// this stays positive.
        /// </summary>
        private double m_zoomPct = 100;
        /// <summary>
        /// Set from the file name in LoadImageFromFile. SetActivePage uses it to pick a decoder,
        /// and returns early for WebPage.
        /// </summary>
        private FileType m_fileType = FileType.Tiff;
        TiffViewerUC tiffViewerUC;
        ElementHost tiffViewerHost;
        /// <summary>
        /// Last text written to Value; writing the same text again is ignored, so an identical
        /// message from the host is not processed twice in a row.
        /// </summary>
        private string currentValue = string.Empty;
        /// <summary>
        /// Either DOCUMENT, HEADER or LINE from the grid handlers, or any text a StartCapture
        /// command supplies. Each grid handler stops capture only when this still names its own
        /// area, and CaptureEnded reports it and uses it to pick the grid to refocus.
        /// </summary>
        private string captureArea = string.Empty;
        private string activeHeaderFieldname = string.Empty;
        private string activeLineFieldname = string.Empty;
        /// <summary>
        /// Taken from the lines row in UpdateLinesGridView and sent as LineNo with every
        /// CaptureEnded. Nothing else resets it, so a header capture carries the last line number
        /// seen.
        /// </summary>
        private int activeLineNo = 0;
        /// <summary>
        /// Found in AttachToNAVFormEvents: the front-most form and its two child forms, matched by
        /// the names SetConfig stores.
        /// </summary>
        private LogicalForm rootLogicalForm;
        private LogicalForm headerFieldLogicalForm;
        private LogicalForm linesLogicalForm;
        /// <summary>
        /// Passed to the viewer's StartCapture. The document grid leaves the caption empty, the
        /// header grid uses the field name for both, and the lines grid appends the line number to
        /// the value name.
        /// </summary>
        string captureCaptionName = string.Empty;
        string captureValueName = string.Empty;
        /// <summary>
        /// Child form names from the SetConfig command; while they stay empty, no child form is
        /// matched unless one has an empty name.
        /// </summary>
        private string headerFieldsFormName = string.Empty;
        private string lineFieldsFormName = string.Empty;
        /// <summary>
        /// Root-form control names that start document capture; AddDocumentField adds entries
        /// without duplicates. lineFieldlist is indexed by a lines column number minus 2, so its
        /// order must follow the columns.
        /// </summary>
        List<string> documentFieldlist;
        List<string> lineFieldlist;

        string currentFileName = string.Empty;
        /// <summary>
        /// One-based number of the page on screen, or 0 when nothing is shown; row page numbers are
        /// compared against it before a page change is requested.
        /// </summary>
        int activePageNo = 0;
        string m_exceptionMessage = string.Empty;

        LogicalControl activeControl = null;
        Form hostForm;
        InfoPanePlaceholder infoPane = null;
        /// <summary>
        /// True when the host form's adapter is neither a list nor a card adapter; UpdateSize then
        /// measures from one layout level higher.
        /// </summary>
        bool IsHostWindow = false;

        /// <summary>
        /// Set by the CaptureEnabled command; switching it to false stops any running capture.
        /// </summary>
        bool captureAllowed = false;
        /// <summary>
        /// Guards that keep the form and resize handlers from being attached more than once; each
        /// is set only after attaching succeeds.
        /// </summary>
        bool eventHandlersIsAttached = false;
        bool resizeEventHandlersIsAttached = false;

        public delegate void CaptureEndedEventHandler(string fieldName, bool isValue, int top, int left, int bottom, int right);

        /// <summary>
        /// The file kinds LoadImageFromFile can tell apart. Pdf is shown through the PNG decoder,
        /// while WebPage and Invalid have no decoder.
        /// </summary>
        private enum FileType { Tiff = 0, Jpeg = 1, Png = 2, Bmp = 3, Pdf = 4, WebPage = 5, Invalid = 6 }

        public enum MessageTypeEnum { SingleString = 0, XmlString = 1 };

        public delegate void VoidDelegate();

 #region Event handlers (subscribe and unsubscribe)

        /// <summary>
        /// Called by the add-in framework to get the WinForms control. A repeat call returns the
        /// existing host, so the viewer and its subscriptions are created only once.
        /// </summary>
        protected override System.Windows.Forms.Control CreateControl()
        {
            try
            {
                if (tiffViewerUC != null)
                    return tiffViewerHost;

                tiffViewerUC = new TiffViewerUC();
                bool visible = TaskBar.GetTaskBarState().ToString().Contains(TaskBar.TaskBarState.AutoHide.ToString());
                int preferredSize = 725;
                tiffViewerHost = new ElementHost();
                tiffViewerHost.Dock = System.Windows.Forms.DockStyle.Fill;
                // Both dimensions start with a minimum of 0, a preferred size of 725 and no upper
                // bound. UpdateSize later fixes the height to the pane.
                DisplaySize heightSize = new DisplaySize(0, preferredSize, int.MaxValue);
                DisplaySize widthSize = new DisplaySize(0, preferredSize, int.MaxValue);


                base.ApplySize(widthSize, heightSize);

                tiffViewerHost.Child = tiffViewerUC;
                tiffViewerUC.OnNextPage += new EventHandler(tiffViewerUC_OnNextPage);
                tiffViewerUC.OnPrevPage += new EventHandler(tiffViewerUC_OnPrevPage);
                tiffViewerUC.OnFirstPage += new EventHandler(tiffViewerUC_OnFirstPage);
                tiffViewerUC.OnLastPage += new EventHandler(tiffViewerUC_OnLastPage);
                tiffViewerUC.OnZoomIn += new EventHandler(tiffViewerUC_OnZoomIn);
                tiffViewerUC.OnZoomOut += new EventHandler(tiffViewerUC_OnZoomOut);
                tiffViewerUC.OnRotateLeft += TiffViewerUC_OnRotateLeft;
                tiffViewerUC.OnRotateRight += TiffViewerUC_OnRotateRight;
                tiffViewerUC.OnZoomTextChanged += new EventHandler(tiffViewerUC_OnZoomTextChanged);
                tiffViewerUC.OnCurrPageNoChanged += new EventHandler(tiffViewerUC_OnCurrPageNoChanged);
                tiffViewerUC.ReleaseFocus += new TiffViewerUC.ReleaseFocusEventHandler(CaptureUI_ReleaseFocus);
                tiffViewerUC.CaptureEnded += new TiffViewerUC.CaptureEndEventHandler(CaptureUI_CaptureEnded);
                // Page buttons stay hidden until a SetImage command supplies ShowPageControls.
                tiffViewerUC.PageControlsVisible = false;
                return tiffViewerHost;
            }
            catch (Exception e)
            {
                // On failure the error text is shown and an empty control is returned, so the
                // client still receives a control.
                System.Windows.Forms.MessageBox.Show(e.Message);
                return new System.Windows.Forms.Control();
            }
        }

        /// <summary>
        /// Rotation is not applied here. The request goes to the host as a bare command word.
        /// </summary>
        private void TiffViewerUC_OnRotateLeft(object sender, EventArgs e)
        {
            this.ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "RotateLeft");
        }

        private void TiffViewerUC_OnRotateRight(object sender, EventArgs e)
        {
            this.ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "RotateRight");
        }

        /// <summary>
        /// Called from SetConfig. It does nothing unless this add-in's top-level form is first in
        /// z-order, and then returns without setting the flag, so a later SetConfig can try again.
        /// SingleOrDefault throws if two child forms share a name, and that error is shown in a
        /// message box.
        /// </summary>
        void AttachToNAVFormEvents()
        {
            if (eventHandlersIsAttached)
                return;

            if (tiffViewerHost.TopLevelControl != WindowManagement.ZOrderedOpenForms()[0])
                return;

            try
            {
                LogicalFormAdapterBase logicalFormAdapter = WindowManagement.LookupFormAdapter(WindowManagement.ZOrderedOpenForms()[0]);

                rootLogicalForm = logicalFormAdapter.LogicalForm;
                headerFieldLogicalForm = logicalFormAdapter.LogicalForm.ChildForms.SingleOrDefault(f => f.Name == headerFieldsFormName);
                linesLogicalForm = logicalFormAdapter.LogicalForm.ChildForms.SingleOrDefault(f => f.Name == lineFieldsFormName);

                // Child forms that were not found are skipped; the flag below is still set, so
                // they are not looked up again.
                if (rootLogicalForm != null)
                {
                    rootLogicalForm.ActiveControlChanged += new EventHandler<ActiveControlChangedEventArgs>(rootLogicalForm_ActiveControlChanged);
                    rootLogicalForm.RowChanged += new EventHandler<CurrentRowChangeEventArgs>(rootLogicalForm_RowChanged);
                }

                if (headerFieldLogicalForm != null)
                {
                    headerFieldLogicalForm.ActiveControlChanged += new EventHandler<ActiveControlChangedEventArgs>(headerFieldLogicalForm_ActiveControlChanged);
                    headerFieldLogicalForm.RowChanged += new EventHandler<CurrentRowChangeEventArgs>(headerFieldLogicalForm_RowChanged);
                }
                if (linesLogicalForm != null)
                {
                    linesLogicalForm.ActiveControlChanged += new EventHandler<ActiveControlChangedEventArgs>(linesLogicalForm_ActiveControlChanged);
                    linesLogicalForm.RowChanged += new EventHandler<CurrentRowChangeEventArgs>(linesLogicalForm_RowChanged);

                }
                eventHandlersIsAttached = true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Called at the start of every ProcessNAVMessage. It needs the same front-most check as
        /// the form events and stays retryable until the info pane handler is attached.
        /// </summary>
        void AttachToNAVFormResizeEvents()
        {
            if (resizeEventHandlersIsAttached)
                return;

            if (tiffViewerHost.TopLevelControl != WindowManagement.ZOrderedOpenForms()[0])
                return;

            try
            {
                hostForm = WindowManagement.ZOrderedOpenForms()[0];
                LogicalFormAdapterBase logicalFormAdapter = WindowManagement.LookupFormAdapter(hostForm);

                // Any adapter type other than the list and card adapters marks a host window,
                // which changes how UpdateSize picks the layout container.
                IsHostWindow = logicalFormAdapter.GetType() != typeof(ListFormAdapter) && logicalFormAdapter.GetType() != typeof(CardFormAdapter);

                // Removed first, so that a retry after a failure below does not add them twice.
                hostForm.ResizeEnd -= new EventHandler(HostForm_ResizeEnd);
                hostForm.ResizeBegin -= new EventHandler(HostForm_ResizeBegin);
                hostForm.Resize -= new EventHandler(HostForm_Resize);
                hostForm.ResizeEnd += new EventHandler(HostForm_ResizeEnd);
                hostForm.ResizeBegin += new EventHandler(HostForm_ResizeBegin);
                hostForm.Resize += new EventHandler(HostForm_Resize);


                // If no InfoPanePlaceholder ancestor exists, this yields null and the next line
                // throws. The empty catch then leaves the flag false, so the next message retries.
                infoPane = GetParentInfoPane(tiffViewerHost);
                infoPane.Resize += new EventHandler(InfoPane_Resize);
                resizeEventHandlersIsAttached = true;

                // Reports the starting width right away, without waiting for the first resize.
                SendActualWidth();
            }
            catch
            { }
        }

        /// <summary>
        /// Adding and then removing the same handler leaves the subscription count as it was; the
        /// width report happens in between.
        /// </summary>
        private void InfoPane_Resize(object sender, EventArgs e)
        {
            infoPane.Resize += new EventHandler(InfoPane_Resize);
            SendActualWidth();
            infoPane.Resize -= new EventHandler(InfoPane_Resize);
        }

        /// <summary>
        /// Sends the info pane's current pixel width to the host as an InfoPaneResized XML message.
        /// It needs infoPane to be set already.
        /// </summary>
        private void SendActualWidth()
        {
            int width = infoPane.Width;

            XmlDocument xmldoc = CreateXmlDocument("InfoPaneResized");

            XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Width", width);

            ControlAddIn.Invoke((int)MessageTypeEnum.XmlString, xmldoc.InnerXml);
        }

        /// <summary>
        /// Resize is detached while the user drags, so UpdateSize does not run for every
        /// intermediate size; ResizeEnd attaches it again.
        /// </summary>
        private void HostForm_ResizeBegin(object sender, EventArgs e)
        {
            hostForm.Resize -= new EventHandler(HostForm_Resize);
        }


        private void HostForm_ResizeEnd(object sender, EventArgs e)
        {
            // ResizeEnd is detached while UpdateSize changes the layout, so an end event raised
            // during that work is not handled again. Afterwards both handlers are restored.
            hostForm.ResizeEnd -= new EventHandler(HostForm_ResizeEnd);
            UpdateSize();
            hostForm.ResizeEnd += new EventHandler(HostForm_ResizeEnd);
            hostForm.Resize += new EventHandler(HostForm_Resize);
        }

        /// <summary>
        /// Re-fits the viewer in each of the three window states, including minimize and maximize,
        /// which raise no ResizeEnd.
        /// </summary>
        private void HostForm_Resize(object sender, EventArgs e)
        {
            if(hostForm.WindowState==FormWindowState.Minimized)
            {
                UpdateSize();
            }
            if (hostForm.WindowState == FormWindowState.Normal)
            {
                UpdateSize();
            }
            if (hostForm.WindowState == FormWindowState.Maximized)
            {
                UpdateSize();
            }
        }

        /// <summary>
        /// Walks up from the given control to the nearest InfoPanePlaceholder and returns null if
        /// there is none. Every container it passes is set to fill its parent, so the viewer
        /// stretches to the pane.
        /// </summary>
        InfoPanePlaceholder GetParentInfoPane(Control control)
        {
            Control parent = control.Parent;
            while (parent != null && parent.GetType() != typeof(InfoPanePlaceholder))
            {
                parent.Dock = DockStyle.Fill;
                parent = parent.Parent;
            }
            return (InfoPanePlaceholder)parent;
        }

        /// <summary>
        /// Height of the pane's first grandchild control, used as header height. If the controls
        /// are not there, the indexing throws and 30 is used.
        /// </summary>
        int GetHeaderHeight(Control infoPane)
        {
            try
            {
                Rectangle rect = infoPane.Controls[0].Controls[0].Bounds;
                return rect.Height;
            }
            catch
            {
                return 30;
            }
        }

        /// <summary>
        /// Only ever widens the pane: if it is already wider than newWidth, nothing changes.
        /// Otherwise its parent layout panel gets a preferred width of newWidth and a minimum size
        /// of zero.
        /// </summary>
        void OverrideInfoPaneWidth(int newWidth)
        {
            InfoPanePlaceholder infoPane = GetParentInfoPane(tiffViewerHost);
            LayoutPlaceholder dlph = ((LayoutPlaceholder)infoPane.Parent);

            if (infoPane.Width > newWidth)
                return;

            ((DirectionalLayoutPanel)dlph).SetOverridePreferredSize(infoPane, new System.Drawing.Size(newWidth, 0));
            ((DirectionalLayoutPanel)dlph).SetPreferredMinimumSize(infoPane, new System.Drawing.Size(0, 0));
        }

        void UpdateSize()
        {
            UpdateSize(0);
        }

        /// <summary>
        /// A width of 0 means keep the host's current width. The height is the container height
        /// minus the pane header minus 20; for example, 800 - 30 - 20 = 750. It returns early when
        /// height, width and the pane's display height already match, and swallows layout errors.
        /// </summary>
        void UpdateSize(int width)
        {
            try
            {
                InfoPanePlaceholder iph = GetParentInfoPane(tiffViewerHost);
                LayoutPlaceholder dlph = (LayoutPlaceholder)iph.Parent;

                // For host windows the outer layout placeholder is measured, when the parent is
                // one.
                if (IsHostWindow && dlph.Parent.GetType() == typeof(LayoutPlaceholder))
                    dlph = (LayoutPlaceholder)dlph.Parent;


                if (iph == null)
                    return;

                // Resize the host
                int height = dlph.Bounds.Height - GetHeaderHeight(iph) - 20;

                if (width == 0)
                    width = tiffViewerHost.Width;

                if (height == tiffViewerHost.Height && width == tiffViewerHost.Width && iph.DisplayRectangle.Height == height)
                    return;

                tiffViewerHost.Height = height;


                // Height is pinned with equal minimum, preferred and maximum values, while width
                // stays free between 0 and unbounded.
                DisplaySize heightSize = new DisplaySize(height, height, height);
                DisplaySize widthSize = new DisplaySize(0, width, int.MaxValue);

                base.ApplySize(widthSize, heightSize);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The root-form events, and those below for the header and lines forms, each re-evaluate
        /// capture for their own area.
        /// </summary>
        void rootLogicalForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            DocumentListGridViewChanged();
        }
        void rootLogicalForm_RowChanged(object sender, CurrentRowChangeEventArgs e)
        {
            DocumentListGridViewChanged();
        }

        private void headerFieldLogicalForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            UpdateHeaderFieldGridView();
        }

        private void headerFieldLogicalForm_RowChanged(object sender, CurrentRowChangeEventArgs e)
        {
            UpdateHeaderFieldGridView();
        }

        private void linesLogicalForm_ActiveControlChanged(object sender, ActiveControlChangedEventArgs e)
        {
            UpdateLinesGridView();
        }

        private void linesLogicalForm_RowChanged(object sender, CurrentRowChangeEventArgs e)
        {
            UpdateLinesGridView();
        }

        /// <summary>
        /// Starts capture only when the active root control's name is in documentFieldlist, using
        /// an empty caption and the control name as value name. Stopping happens only if document
        /// capture was the last area, so header or line capture is left alone.
        /// </summary>
        void DocumentListGridViewChanged()
        {
            bool foundCaptureControl = false;
            if (rootLogicalForm.ActiveControl != null)
            {
                if (documentFieldlist != null)
                {
                    if (documentFieldlist.Contains(rootLogicalForm.ActiveControl.Name))
                    {
                        activeControl = rootLogicalForm.ActiveControl;
                        captureArea = "DOCUMENT";
                        captureCaptionName = string.Empty;
                        captureValueName = rootLogicalForm.ActiveControl.Name;
                        StartCapture();
                        foundCaptureControl = true;
                    }
                }
            }

            if (!foundCaptureControl && captureArea == "DOCUMENT")
                StopCapture();
        }

        /// <summary>
        /// Any active control in the header subform counts. The row's field keyed "2" becomes both
        /// caption and value name, and the field keyed "3" is read as a page number. A page change
        /// is requested only when both that number and activePageNo are non-zero and differ. A
        /// missing key or failed cast is swallowed, so nothing changes.
        /// </summary>
        void UpdateHeaderFieldGridView()
        {
            try
            {
                bool foundCaptureControl = false;
                if (headerFieldLogicalForm.ActiveControl != null)
                {
                    activeControl = headerFieldLogicalForm.ActiveControl;
                    NavRowEntry row = headerFieldLogicalForm.BindingManager.CurrentRow.AsNavRowEntry();
                    captureCaptionName = activeHeaderFieldname = row.Record["2"].ToString(); //Field Name
                    captureValueName = captureCaptionName;
                    captureArea = "HEADER";
                    foundCaptureControl = true;

                    int pageNo = (int)row.Record["3"];
                    if (pageNo != activePageNo && pageNo != 0 && activePageNo != 0)
                        this.SendChangePageToNav(pageNo);

                    StartCapture();
                }

                if (!foundCaptureControl && captureArea == "HEADER")
                    StopCapture();
            }
            catch
            { }
        }

        /// <summary>
        /// The active column's binder name must parse as an integer; subtracting 2 gives the
        /// lineFieldlist index. For example, binder "5" maps to index 3, and a row with line number
        /// 10000 gives the value name label + "10000". Non-numeric names, indices below zero or
        /// past the list end count as no capture control.
        /// </summary>
        void UpdateLinesGridView()
        {
            try
            {
                bool foundCaptureControl = false;
                if (linesLogicalForm.ActiveControl != null)
                {
                    int fieldIndex = 0;
                    if (int.TryParse(linesLogicalForm.ActiveControl.ColumnBinder.Name, out fieldIndex))
                    {
                        activeControl = linesLogicalForm.ActiveControl;
                        fieldIndex = fieldIndex - 2;
                        if (fieldIndex >= 0)
                        {
                            if (lineFieldlist != null)
                            {
                                if (fieldIndex < lineFieldlist.Count)
                                {
                                    string lineLabel = lineFieldlist[fieldIndex];

                                    NavRowEntry row = linesLogicalForm.BindingManager.CurrentRow.AsNavRowEntry();
                                    activeLineNo = (int)row.Record["1"];// Line No.
                                    captureCaptionName = lineLabel;
                                    captureValueName = lineLabel + activeLineNo.ToString();
                                    captureArea = "LINE";
                                    foundCaptureControl = true;

                                    // The row field keyed "25" is read as the page number, with
                                    // the same non-zero rule as the header grid.
                                    int pageNo = (int)row.Record["25"];
                                    if (pageNo != activePageNo && pageNo != 0 && activePageNo != 0)
                                        this.SendChangePageToNav(pageNo);

                                    StartCapture();
                                }
                            }
                        }
                    }
                }

                if (!foundCaptureControl && captureArea == "LINE")
                    StopCapture();
            }
            catch
            { }
        }

        /// <summary>
        /// After the base disposal, the page, zoom, focus and capture handlers are removed, the
        /// host control is disposed and the image buffer is released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                tiffViewerUC.OnNextPage -= new System.EventHandler(tiffViewerUC_OnNextPage);
                tiffViewerUC.OnPrevPage -= new System.EventHandler(tiffViewerUC_OnPrevPage);
                tiffViewerUC.OnZoomIn -= new EventHandler(tiffViewerUC_OnZoomIn);
                tiffViewerUC.OnZoomOut -= new EventHandler(tiffViewerUC_OnZoomOut);
                tiffViewerUC.OnZoomTextChanged -= new EventHandler(tiffViewerUC_OnZoomTextChanged);
                tiffViewerUC.OnCurrPageNoChanged -= new EventHandler(tiffViewerUC_OnCurrPageNoChanged);

                tiffViewerUC.ReleaseFocus -= new TiffViewerUC.ReleaseFocusEventHandler(CaptureUI_ReleaseFocus);
                tiffViewerUC.CaptureEnded -= new TiffViewerUC.CaptureEndEventHandler(CaptureUI_CaptureEnded);

                tiffViewerHost.Dispose();

                ClearMemoryStream();
            }
        }

        /// <summary>
        /// Sends the viewer's zoom text to the host. The ZoomText setter unhooks this handler while
        /// it writes, so text set by the host is not echoed back.
        /// </summary>
        void tiffViewerUC_OnZoomTextChanged(object sender, EventArgs e)
        {
            XmlDocument xmldoc = CreateXmlDocument("ZoomTextChanged");

            XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Text", tiffViewerUC.ZoomText);

            ControlAddIn.Invoke((int)MessageTypeEnum.XmlString, xmldoc.InnerXml);

        }

        /// <summary>
        /// Asks the host to switch pages. The displayed page changes only when the host answers
        /// with SetActivePage.
        /// </summary>
        void SendChangePageToNav(int pageNo)
        {
            XmlDocument xmldoc = CreateXmlDocument("ChangePage");

            XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "NewPageNo", pageNo);

            ControlAddIn.Invoke((int)MessageTypeEnum.XmlString, xmldoc.InnerXml);
        }

        /// <summary>
        /// Passes the viewer's page-number text to the host unchanged.
        /// </summary>
        void tiffViewerUC_OnCurrPageNoChanged(object sender, EventArgs e)
        {
            XmlDocument xmldoc = CreateXmlDocument("PageTextChanged");

            XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Text", tiffViewerUC.CurrPageNoText);

            ControlAddIn.Invoke((int)MessageTypeEnum.XmlString, xmldoc.InnerXml);
        }

        /// <summary>
        /// Navigation and zoom buttons are forwarded as bare command words; the host decides what
        /// happens.
        /// </summary>
        void tiffViewerUC_OnZoomOut(object sender, EventArgs e)
        {
            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "ZoomOut");
        }

        void tiffViewerUC_OnZoomIn(object sender, EventArgs e)
        {
            
            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "ZoomIn"); //Use capital 'z'
        }

        void tiffViewerUC_OnPrevPage(object sender, EventArgs e)
        {
            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "PrevPage");
        }

        void tiffViewerUC_OnNextPage(object sender, EventArgs e)
        {
            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "NextPage");
           
        }
        void tiffViewerUC_OnFirstPage(object sender, EventArgs e)
        {
            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "FirstPage");

        }
        void tiffViewerUC_OnLastPage(object sender, EventArgs e)
        {
            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, "LastPage");
        }

        /// <summary>
        /// Reports a finished capture to the host with area, page, field name, line number, value
        /// flag and rounded rectangle edges, then returns keyboard focus to the grid of that area.
        /// captureArea is copied before the host is notified, and the copy, not the field, picks
        /// the grid. Any error, including a failed grid lookup, is swallowed.
        /// </summary>
        void CaptureUI_CaptureEnded(string fieldName, bool isValue, Rect area)
        {
            try
            {              
                XmlDocument xmldoc = CreateXmlDocument("CaptureEnded");

                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Area", captureArea);
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "PageNo", activePageNo);
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "FieldName", fieldName);
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "LineNo", activeLineNo);
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "IsValue", isValue);
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Top", Dbl2Int(area.Top));
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Left", Dbl2Int(area.Left));
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Bottom", Dbl2Int(area.Bottom));
                XmlHelper.SetNodeValue(xmldoc, xmldoc.DocumentElement, "Right", Dbl2Int(area.Right));

                string capturedArea = this.captureArea;

                ControlAddIn.Invoke((int)MessageTypeEnum.XmlString, xmldoc.InnerXml);

                BusinessGridView bgv = null;
                if (capturedArea == "DOCUMENT")
                {
                    bgv = NAVRTCHelper.TryGetBusinessGridView(rootLogicalForm);
                }
                if (capturedArea == "HEADER")
                {
                    // The header and lines grids are reached through the native control of each
                    // logical form's first control.
                    bgv = ((BusinessGrid)WindowManagement.LookupLogicalForm(this.headerFieldLogicalForm).Controls[0].NativeControl).DataGrid;
                }
                if (capturedArea == "LINE")
                {
                    bgv = ((BusinessGrid)WindowManagement.LookupLogicalForm(this.linesLogicalForm).Controls[0].NativeControl).DataGrid;
                }

                if (bgv != null)
                    bgv.Focus();
            }
            catch
            { }
        }

        /// <summary>
        /// Math.Round with no mode rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        /// Convert.ToInt32 throws for values outside the int range.
        /// </summary>
        public int Dbl2Int(double d)
        {
            return Convert.ToInt32(Math.Round(d, 0));
        }
      
        /// <summary>
        /// Must run before AttachToNAVFormEvents can find the child forms, because the names are
        /// stored first and attaching reads them.
        /// </summary>
        void SetConfig(XmlNode node)
        {
            this.headerFieldsFormName = XmlHelper.GetNodeStringValue(node, "HeaderFieldsFormName");
            this.lineFieldsFormName = XmlHelper.GetNodeStringValue(node, "LineFieldsFormName");
            AttachToNAVFormEvents();
        }

        /// <summary>
        /// Runs from the Value setter. Each Command child of the root is handled in document order,
        /// by its Name and its Parameters node. Unknown names are ignored. The first exception
        /// shows a message box and skips every later command in the same message.
        /// </summary>
        void ProcessNAVMessage()
        {
            try
            {
                AttachToNAVFormResizeEvents();

                XmlDocument doc = new XmlDocument();
                doc.LoadXml((string)Value);

                XmlNodeList list = doc.DocumentElement.SelectNodes("Command");
                foreach (XmlNode node in list)
                {
                    string cmdName = XmlHelper.GetNodeStringValue(node, "Name");
                    XmlNode parametersNode = node.SelectSingleNode("Parameters");

                    switch (cmdName)
                    {
                        case "SetConfig":
                            SetConfig(parametersNode);
                            break;

                        case "SetZoomText":
                            this.ZoomText = XmlHelper.GetNodeStringValue(parametersNode, "ZoomText");
                            break;

                        case "SetZoomPct":
                            // The percentage is read as an integer, so fractional zoom cannot come
                            // from the host.
                            this.ZoomPct = XmlHelper.GetNodeIntValue(parametersNode, "ZoomPct");
                            break;
                        case "SetInvalidFileText":
                            this.tiffViewerUC.InvalidFileText = XmlHelper.GetNodeStringValue(parametersNode, "InvalidFileText");
                            break;
                        case "SetTotalNoOfPages":
                            this.TotalNoOfPages = XmlHelper.GetNodeStringValue(parametersNode, "TotalNoOfPagesText");
                            break;
                        case "SetActivePage":
                            this.SetActivePage(XmlHelper.GetNodeIntValue(parametersNode, "PageNo"), XmlHelper.GetNodeStringValue(parametersNode, "Text"));
                            break;

                        case "DrawField":
                            this.DrawFieldFromXmlNode(parametersNode);
                            break;

                        case "RemoveAllFields":
                            this.RemoveAllFields();
                            break;

                        case "ScrollToLeftEnd":
                            this.ScrollToLeftEnd();
                            break;

                        case "ScrollToTop":
                            this.ScrollToTop();
                            break;

                        case "ScrollToRightEnd":
                            this.ScrollToRightEnd();
                            break;

                        case "ScrollToEnd":
                            this.ScrollToEnd();
                            break;

                        // The file is loaded before the page-control flag is read, so a load error
                        // leaves the page controls as they were.
                        case "SetImage":
                            this.LoadImageFromFile(XmlHelper.GetNodeStringValue(parametersNode, "Filename"));
                            this.tiffViewerUC.PageControlsVisible = XmlHelper.GetNodeBoolValue(parametersNode, "ShowPageControls");
                            break;

                        case "ClearImage":
                            this.ClearImage();
                            break;

                        case "SetLineFields":
                            this.SetLineFields(parametersNode);
                            break;


                        // Builds the document field list one command at a time; a repeated FieldId
                        // is added only once.
                        case "AddDocumentField":
                            string fieldId = XmlHelper.GetNodeStringValue(parametersNode, "FieldId");
                            if (documentFieldlist == null)
                                documentFieldlist = new List<string>();
                            if (!documentFieldlist.Contains(fieldId))
                                documentFieldlist.Add(fieldId);
                            break;

                        // StopCapture touches the viewer, so it is marshalled onto the control's
                        // thread when this runs elsewhere.
                        case "CaptureEnabled":
                            captureAllowed = XmlHelper.GetNodeBoolValue(parametersNode, "Value");
                            if (!captureAllowed)
                            {
                                if (base.Control.InvokeRequired)
                                    base.Control.Invoke(new VoidDelegate(StopCapture));
                                else
                                    StopCapture();
                            }
                            break;

                        // The pane is widened first, then the viewer is sized to the requested
                        // width; a request narrower than the pane does not shrink it.
                        case "SetAddInWidth":
                            int newWidth = XmlHelper.GetNodeIntValue(parametersNode, "AddInWidth");
                            this.OverrideInfoPaneWidth(newWidth);
                            this.UpdateSize(newWidth);
                            break;

                        // Lets the host start capture directly with any area text. The grid
                        // handlers stop it only when the text equals their own area name.
                        case "StartCapture":
                            this.captureArea = XmlHelper.GetNodeStringValue(parametersNode, "Area");
                            this.captureCaptionName = XmlHelper.GetNodeStringValue(parametersNode, "CaptionName");
                            this.captureValueName = XmlHelper.GetNodeStringValue(parametersNode, "ValueName");
                            this.StartCapture();
                            break;

                        case "NotifyListner":
                            this.NotifyListener(XmlHelper.GetNodeStringValue(parametersNode, "Channel"),
                                XmlHelper.GetNodeIntValue(parametersNode, "Type"),
                                XmlHelper.GetNodeStringValue(parametersNode, "Text"));
                            break;


                        // Replies with the executing assembly's version as a plain string message.
                        case "GetVersion":
                            ControlAddIn.Invoke((int)MessageTypeEnum.SingleString, Assembly.GetExecutingAssembly().GetName().Version.ToString());
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
               
            }

        }

       

        /// <summary>
        /// Passes the message to the Bridge singleton, with this add-in as sender.
        /// </summary>
        void NotifyListener(string channel, int type, string message)
        {
            Bridge.Instance.RaiseMessage(this, channel, type, message);
        }

        /// <summary>
        /// Replaces the document field list with the inner text of each child element; a node
        /// without children leaves the old list in place. Every child must be an element, or the
        /// cast in the loop throws.
        /// </summary>
        void DocumentFields(XmlNode node)
        {
            if (node.HasChildNodes)
            {
                documentFieldlist = new List<string>();
                foreach (XmlElement xel in node.ChildNodes)
                {
                    documentFieldlist.Add(xel.InnerText);
                }
            }
        }

        /// <summary>
        /// Same rules as DocumentFields, for the line fields. Entry order sets the mapping from
        /// column number minus 2.
        /// </summary>
        void SetLineFields(XmlNode node)
        {
            if (node.HasChildNodes)
            {
                lineFieldlist = new List<string>();
                foreach (XmlElement xel in node.ChildNodes)
                {
                    lineFieldlist.Add(xel.InnerText);
                }
            }
        }

        /// <summary>
        /// Reads the field name, value flag and four integer edges, then draws them through
        /// DrawField, which does nothing when no image is loaded.
        /// </summary>
        void DrawFieldFromXmlNode(XmlNode node)
        {
            string fieldName = XmlHelper.GetNodeStringValue(node, "FieldName");
            bool isValue = XmlHelper.GetNodeBoolValue(node, "IsValue");
            int top = XmlHelper.GetNodeIntValue(node, "Top");
            int left = XmlHelper.GetNodeIntValue(node, "Left");
            int bottom = XmlHelper.GetNodeIntValue(node, "Bottom");
            int right = XmlHelper.GetNodeIntValue(node, "Right");

            this.DrawField(fieldName, isValue, top, left, bottom, right);
        }
        #endregion

        /// <summary>
        /// Always false, so the add-in never reports a changed value back to the host.
        /// </summary>
        public bool HasValueChanged => false;

        public event ControlAddInEventHandler ControlAddIn;

        /// <summary>
        /// The getter returns the last processed text. The setter ignores non-string values, null
        /// or empty strings and text equal to the last one; anything else is stored before being
        /// processed.
        /// </summary>
        public object Value
        {

            get => currentValue;

            set
            {
                if (value is string text)
                {
                    if (!string.IsNullOrEmpty(text) && text != currentValue)
                    {
                        currentValue = text;
                        ProcessNAVMessage();
                    }
                }
               
            }
        }

        public delegate void MouseReleasedEventHandler();

        /// <summary>
        /// Raised when the viewer releases focus; errors thrown by subscribers are swallowed.
        /// </summary>
        public event MouseReleasedEventHandler MouseReleased;

        #region Property PageCount

        /// <summary>
        /// Counts only TIFF frames; other file types report 0.
        /// </summary>
        public int PageCount
        {
            get { return m_tiffDecoder == null ? 0 : m_tiffDecoder.Frames.Count; }
        }

        #endregion

        #region Property ZoomPct

        public double ZoomPct
        {
            get { return m_zoomPct; }
            set
            {
                if (value > 0)
                {
                    m_zoomPct = value;
                    GetUC().ZoomPct = m_zoomPct;
                }
            }
        }

        #endregion

        #region Property ZoomText

        /// <summary>
        /// Write-only. The viewer's change event is unhooked around the write, so the host's own
        /// text is not sent back to it.
        /// </summary>
        public string ZoomText
        {
            set
            {
                tiffViewerUC.OnZoomTextChanged -= new EventHandler(tiffViewerUC_OnZoomTextChanged);
                GetUC().ZoomText = value;
                tiffViewerUC.OnZoomTextChanged += new EventHandler(tiffViewerUC_OnZoomTextChanged);
            }
        }

        #endregion

        #region Property TotalNoOfPages

        public string TotalNoOfPages
        {
            set { GetUC().TotalNoOfPages = value; }
        }

        /// <summary>
        /// Page numbers are one-based, so page 1 uses Frames[0]. The page text is always updated.
        /// After that it returns for 0, for web pages, for the page already shown and for a number
        /// past the frame count. PDFs use the PNG decoder holding their rendered pages.
        /// </summary>
        public void SetActivePage(int pageIndex, string text)
        {
            try
            {
                GetUC().CurrPageNoText = text;

                if (pageIndex == 0)
                    return;

                if (m_fileType == FileType.WebPage)
                    return;

                if (pageIndex == activePageNo)
                    return;

                BitmapFrame bitmapFrame = null;
                if (m_imageStream != null)
                {
                    if (m_fileType == FileType.Tiff)
                    {
                        if (m_tiffDecoder.Frames.Count < (pageIndex - 1))
                            return;

                        if (pageIndex > m_tiffDecoder.Frames.Count)
                            return;

                        if (m_tiffDecoder != null && m_tiffDecoder.Frames.Count > 0)
                            bitmapFrame = m_tiffDecoder.Frames[pageIndex - 1];
                    }
                    else if (m_fileType == FileType.Jpeg)
                    {
                        if (m_jpegDecoder.Frames.Count < (pageIndex - 1))
                            return;

                        if (pageIndex > m_jpegDecoder.Frames.Count)
                            return;

                        if (m_jpegDecoder != null && m_jpegDecoder.Frames.Count > 0)
                            bitmapFrame = m_jpegDecoder.Frames[pageIndex - 1];
                    }
                    else if (m_fileType == FileType.Png || m_fileType == FileType.Pdf)
                    {
                        if (m_pngDecoder.Frames.Count < (pageIndex - 1))
                            return;

                        if (pageIndex > m_pngDecoder.Frames.Count)
                            return;

                        if (m_pngDecoder != null && m_pngDecoder.Frames.Count > 0)
                            bitmapFrame = m_pngDecoder.Frames[pageIndex - 1];
                    }
                    else if (m_fileType == FileType.Bmp)
                    {
                        if (m_bitmapDecoder.Frames.Count < (pageIndex - 1))
                            return;

                        if (pageIndex > m_bitmapDecoder.Frames.Count)
                            return;

                        if (m_bitmapDecoder != null && m_bitmapDecoder.Frames.Count > 0)
                            bitmapFrame = m_bitmapDecoder.Frames[pageIndex - 1];
                    }
                }

                // Recorded even when no stream or decoder produced a frame, in which case the
                // shown image stays unchanged.
                activePageNo = pageIndex;

                if (bitmapFrame != null)
                    GetUC().SetImage(ref bitmapFrame);

            }
            catch (Exception ex)
            {
                throw ex;
            }

   
        }

        #endregion

        #region Method ClearImage

        /// <summary>
        /// Releases the buffer, clears the page text (SetActivePage returns right after that for
        /// page 0), resets the page number to 0 and hands the viewer a null frame. It then forces a
        /// full garbage collection.
        /// </summary>
        public void ClearImage()
        {
            ClearMemoryStream();
            BitmapFrame bitmapFrame = null;
            SetActivePage(0, string.Empty);
            activePageNo = 0;
            GetUC().SetImage(ref bitmapFrame);
            System.GC.Collect();
            System.GC.WaitForFullGCComplete();
        }

        /// <summary>
        /// After a supported load, only the decoder for that file type is set; the others are
        /// cleared first.
        /// </summary>
        private TiffBitmapDecoder m_tiffDecoder = null;
        private JpegBitmapDecoder m_jpegDecoder = null;
        private PngBitmapDecoder m_pngDecoder = null;
        private BmpBitmapDecoder m_bitmapDecoder = null;

        /// <summary>
        /// Non-null only while a supported image or PDF is loaded; the capture, draw and scroll
        /// methods do nothing while it is null.
        /// </summary>
        private MemoryStream m_imageStream = null;

        /// <summary>
        /// Null means nothing to release. Otherwise the stream is disposed, dropped and a full
        /// collection is forced.
        /// </summary>
        private void ClearMemoryStream()
        {
            if (m_imageStream == null)
                return;

            m_imageStream.Dispose();
            m_imageStream = null;
            GC.Collect();
            GC.WaitForFullGCComplete();
        }
        #endregion
        #region Method LoadImageFromFile

        public void LoadImageFromFile(string fullname)
        {
            
            ClearImage();
            this.currentFileName = fullname;

            if (string.IsNullOrEmpty(fullname))
                return;

            if (fullname.ToUpperInvariant().EndsWith("TIFF") || fullname.ToUpperInvariant().EndsWith("TIF"))
                m_fileType = FileType.Tiff;
            else if (fullname.ToUpperInvariant().EndsWith("PNG"))
                m_fileType = FileType.Png;
            else if (fullname.ToUpperInvariant().EndsWith("PDF"))
                m_fileType = FileType.Pdf;
            else if (fullname.ToUpperInvariant().EndsWith("JPEG") || fullname.ToUpperInvariant().EndsWith("JPG"))
                m_fileType = FileType.Jpeg;
            else if (fullname.ToUpperInvariant().EndsWith("BMP"))
                m_fileType = FileType.Bmp;
            else if (fullname.ToUpperInvariant().StartsWith("HTTP://") ||
                fullname.ToUpperInvariant().StartsWith("FILE://") ||
                fullname.ToUpperInvariant().EndsWith("HTML") ||
                fullname.ToUpperInvariant().EndsWith("HTM")) // We assume there are no way to get a 4-letter extension for a www-page
                m_fileType = FileType.WebPage;
            else
                m_fileType = FileType.Invalid;

            // Image controls are shown only for PNG and JPEG files.
            if (m_fileType == FileType.Png || m_fileType == FileType.Jpeg)
            {
                GetUC().ShowImageControls();
            }
            else
            {
                GetUC().HideImageControls();
            }

            if (m_fileType == FileType.WebPage)
            {
                GetUC().SetUrl(fullname);
            }
            else if (m_fileType == FileType.Invalid)
            {
                GetUC().SetInvalidFile(fullname);
            }
            else if (CanShowFileType(m_fileType))
            {
                m_jpegDecoder = null;
                m_pngDecoder = null;
                m_tiffDecoder = null;
                m_bitmapDecoder = null;

                // A missing or locked file throws here, and ProcessNAVMessage shows the error.
                FileStream imageStreamSource = File.OpenRead(fullname);

                m_imageStream = new MemoryStream();

                // Non-PDF files are copied whole into memory, so the file handle is closed right
                // away while the decoders keep working from the buffer.
                if (m_fileType != FileType.Pdf)
                {
                    m_imageStream.SetLength(imageStreamSource.Length);
                    // Reading into GetBuffer leaves the stream position at 0, so the decoders
                    // start at the beginning.
                    imageStreamSource.Read(m_imageStream.GetBuffer(), 0, Convert.ToInt32(imageStreamSource.Length));
                }

                imageStreamSource.Close();
                imageStreamSource.Dispose();
                imageStreamSource = null;

                if (m_fileType == FileType.Tiff)
                {
                    m_tiffDecoder = new TiffBitmapDecoder(m_imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
                else if (m_fileType == FileType.Jpeg)
                {
                    m_jpegDecoder = new JpegBitmapDecoder(m_imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
                else if (m_fileType == FileType.Png)
                {
                    m_pngDecoder = new PngBitmapDecoder(m_imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
                else if (m_fileType == FileType.Bmp)
                {
                    m_bitmapDecoder = new BmpBitmapDecoder(m_imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
                else if (m_fileType == FileType.Pdf)
                {
                    // All PDF pages come back as one image, saved as PNG into the buffer. The
                    // buffer is rewound because Save leaves the position at the end.
                    System.Drawing.Image img = m_Pdf.GetPagesAsBitmap(fullname);
                    img.Save(m_imageStream, System.Drawing.Imaging.ImageFormat.Png);
                    img.Dispose();
                    m_imageStream.Position = 0;
                    m_pngDecoder = new PngBitmapDecoder(m_imageStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
            }


        }

        /// <summary>
        ///     Method for determining if the file is supported or not.
        /// </summary>
        private bool CanShowFileType(FileType fileType)
        {
            // True for the five types that have a decoder path in LoadImageFromFile; web pages and
            // invalid files are handled separately.
            return
                fileType == FileType.Jpeg ||
                fileType == FileType.Tiff ||
                fileType == FileType.Png ||
                fileType == FileType.Pdf ||
                fileType == FileType.Bmp;
        }

        #endregion
        #region Method StartCapture

        /// <summary>
        /// Uses the caption and value names set last by a grid handler or the StartCapture command.
        /// </summary>
        public void StartCapture()
        {
            if (m_imageStream == null)
                return;
                   
            GetUC().StartCapture(captureCaptionName, captureValueName);
        }

        #endregion

        #region Method StopCapture

        public void StopCapture()
        {
            if (m_imageStream == null)
                return;

            GetUC().StopCapture();
        }

        #endregion

        #region Method DrawField

        public void DrawField(string fieldName, bool isValue, int top, int left, int bottom, int right)
        {
            if (m_imageStream == null)
                return;

            GetUC().DrawField(fieldName, isValue, top, left, bottom, right);
        }

        #endregion

        #region Method RemoveField

        public void RemoveField(string fieldName, bool isValue)
        {
            if (m_imageStream == null)
                return;

            GetUC().RemoveField(fieldName, isValue);
        }

        #endregion

        #region Method RemoveAllFields

        public void RemoveAllFields()
        {
            if (m_imageStream == null)
                return;

            GetUC().RemoveAllFields();
        }

        #endregion

        #region Method ScrollToTop

        public void ScrollToTop()
        {
            if (m_imageStream == null)
                return;

            GetUC().ScrollToTop();
        }

        #endregion

        #region Method ScrollToEnd

        public void ScrollToEnd()
        {
            if (m_imageStream == null)
                return;

            GetUC().ScrollToEnd();
        }

        #endregion

        #region Method ScrollToRightEnd

        public void ScrollToRightEnd()
        {
            if (m_imageStream == null)
                return;

            GetUC().ScrollToRightEnd();
        }

        #endregion

        #region Method ScrollToLeftEnd

        public void ScrollToLeftEnd()
        {
            if (m_imageStream == null)
                return;

            GetUC().ScrollToLeftEnd();
        }
        #endregion


        /// <summary>
        /// Turns the viewer's focus release into this add-in's MouseReleased event.
        /// </summary>
        private void CaptureUI_ReleaseFocus()
        {
            if (MouseReleased != null)
            {
                try
                {
                    MouseReleased();
                }
                catch
                {
                }
            }
        }


     

        private TiffViewerUC GetUC()
        {
            return tiffViewerUC;
        }


        /// <summary>
        /// Builds a document with an XML declaration (version 1.0, UTF-8, standalone) ahead of a
        /// root element named root, with the command name set through XmlHelper. Callers send
        /// InnerXml, which includes that declaration.
        /// </summary>
        XmlDocument CreateXmlDocument(string command)
        {
            XmlDocument doc = new XmlDocument();

            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            doc.PreserveWhitespace = false;

            XmlNode rootNode = doc.CreateElement("root");
            doc.AppendChild(rootNode);
            doc.InsertBefore(xmldecl, rootNode);
            XmlHelper.SetNodeValue(doc, doc.DocumentElement, "Command", command);
            return doc;
        }
    }
}
