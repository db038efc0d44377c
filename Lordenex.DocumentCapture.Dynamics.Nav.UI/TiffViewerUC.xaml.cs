/*
 * A WPF user control that shows one page of a scanned document as an image, a web page in a
 * browser created on first use, or a link to open a file that cannot be shown. It forwards field
 * drawing and capture calls to the inner tiffViewer and relays capture results through
 * CaptureEnded. Paging, zoom and rotate buttons do not act themselves: each click raises an event
 * for the host, which then pushes state back through ZoomPct, ZoomText, CurrPageNoText,
 * TotalNoOfPages and SetImage. Ctrl plus left-drag pans the scroll viewer. Most mouse and scroll
 * events also raise ReleaseFocus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    public partial class TiffViewerUC
    {
        /// <summary>
        /// Chooses which of the layout panels ChangeDisplayType makes visible.
        /// </summary>
        private enum DisplayType { Image, WebBrowser, InvalidFile };

        /// <summary>
        /// Reports the rectangle the inner viewer produced when a field capture ends, together with
        /// the field name and whether it was the value or the caption.
        /// </summary>
        public delegate void CaptureEndEventHandler(String fieldName, bool isValue, System.Windows.Rect area);
        public event CaptureEndEventHandler CaptureEnded;

        /// <summary>
        /// Raised after mouse-button releases and scroll changes, with no arguments.
        /// </summary>
        public delegate void ReleaseFocusEventHandler();
        public event ReleaseFocusEventHandler ReleaseFocus;

        public event EventHandler OnZoomIn;
        public event EventHandler OnZoomOut;
        public event EventHandler OnZoomTextChanged;

        public event EventHandler OnRotateLeft;
        public event EventHandler OnRotateRight;

        public event EventHandler OnCurrPageNoChanged;

        public event EventHandler OnFirstPage;
        public event EventHandler OnNextPage;
        public event EventHandler OnPrevPage;
        public event EventHandler OnLastPage;

        private String m_filename = String.Empty;
        private Boolean m_buttonDown = false;
        private Double m_zoomPct;
        /// <summary>
        /// Mouse position relative to this control when a Ctrl-drag began, used as the origin for
        /// panning.
        /// </summary>
        private System.Windows.Point m_startPoint;
        /// <summary>
        /// Scroll offsets at the start of the drag, so each move is computed from the start and not
        /// from the previous move.
        /// </summary>
        private System.Windows.Point m_startOffset;
        /// <summary>
        /// Text of whichever of the zoom or page text boxes last got focus. Both boxes share it,
        /// and the LostFocus and Enter handlers compare against it.
        /// </summary>
        private string prevValue = null;
        
        public TiffViewerUC()
        {
            InitializeComponent();
            // Keeps this control itself from taking keyboard focus.
            Focusable = false;

            // Rotate buttons start collapsed, taking no layout space, until ShowImageControls
            // makes them visible.
            this.RotateLeft.Visibility = Visibility.Collapsed;
            this.RotateRight.Visibility = Visibility.Collapsed;

            // Relays the inner viewer's capture result to this control's own CaptureEnded
            // subscribers.
            tiffViewer.CaptureEnded += new TiffViewer.CaptureEndedEventHandler(tiffViewer_CaptureEnded);
        }

        public String InvalidFileText
        {
            get
            {
                return HyperlinkText.Text;
            }
            set
            {
                // Each backslash becomes a line break, so "a\b" shows as two lines. A null value
                // throws, because Replace is called on it.
                HyperlinkText.Text = value.Replace("\\", Environment.NewLine);
            }
        }

        public Double ZoomPct
        {
            get
            {
                return m_zoomPct;
            }
            set
            {
                // The value is stored here as well as pushed to the viewer, so SetImage can
                // reapply it to a newly set image.
                m_zoomPct = value;
                tiffViewer.ZoomPct = value;
                tiffViewer.InvalidateVisual();
            }
        }

        public String ZoomText
        {
            get
            {
                return ZoomTextBox.Text;
            }
            set
            {
                ZoomTextBox.Text = value;
            }
        }

        public String TotalNoOfPages
        {
            get
            {
                return TotalNoOfPagesTextBlock.Text;
            }
            set
            {
                TotalNoOfPagesTextBlock.Text = value;
            }
        }

        public String CurrPageNoText
        {
            get
            {
                return CurrPageNoTextBox.Text;
            }
            set
            {
                CurrPageNoTextBox.Text = value;
            }
        }

        public Boolean PageControlsVisible
        {
            get
            {
                return PagePanel.Visibility == Visibility.Visible;
            }
            set
            {
                PagePanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void ChangeDisplayType(DisplayType newDisplayType)
        {
            // Image shows the scroll viewer inside tiffLayoutRoot. InvalidFile keeps
            // tiffLayoutRoot visible but hides the scroll viewer and shows the hyperlink.
            // WebBrowser shows only webLayoutRoot.
            ScrollViewerControl.Visibility = (newDisplayType == DisplayType.Image) ? Visibility.Visible : Visibility.Collapsed;
            tiffLayoutRoot.Visibility = (newDisplayType == DisplayType.Image || newDisplayType == DisplayType.InvalidFile) ? Visibility.Visible : Visibility.Collapsed;
            webLayoutRoot.Visibility = (newDisplayType == DisplayType.WebBrowser) ? Visibility.Visible : Visibility.Collapsed;
            HyperlinkTextBlock.Visibility = (newDisplayType == DisplayType.InvalidFile) ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetImage(ref BitmapFrame image)
        {
            ChangeDisplayType(DisplayType.Image);
            tiffViewer.Image = image;
            // Reapplies the stored zoom, so a new page opens at the current zoom level.
            tiffViewer.ZoomPct = ZoomPct;
            tiffViewer.InvalidateVisual();
        }

        public void SetUrl(String url)
        {
            ChangeDisplayType(DisplayType.WebBrowser);
            // Creates the browser if none exists. new Uri throws on a null or malformed url, and
            // in that case the display type has already switched.
            GetBrowser().Source = new Uri(url);
        }

        public void HidePageControls()
        {
            // Hidden, not Collapsed, so the buttons keep their layout space and the panel does not
            // shift.
            NextPage.Visibility = Visibility.Hidden;
            PrevPage.Visibility = Visibility.Hidden;
            FirstPage.Visibility = Visibility.Hidden;
            LastPage.Visibility = Visibility.Hidden;
        }
        public void ShowPageControls()
        {
            NextPage.Visibility = Visibility.Visible;
            PrevPage.Visibility = Visibility.Visible;
            FirstPage.Visibility = Visibility.Visible;
            LastPage.Visibility = Visibility.Visible;
        }

        public void HideImageControls()
        {
            RotateLeft.Visibility = Visibility.Hidden;
            RotateRight.Visibility = Visibility.Hidden;
        }

        public void ShowImageControls()
        {
            RotateLeft.Visibility = Visibility.Visible;
            RotateRight.Visibility = Visibility.Visible;
        }

        public void SetInvalidFile(String filename)
        {
            ChangeDisplayType(DisplayType.InvalidFile);
            // Stored for hyperLink_Click, which opens this path with the system's default handler.
            m_filename = filename;
        }

        private void hyperLink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(m_filename);
        }

        public void StartCapture(string captionName, string valueName)
        {
            // Capture then runs inside the inner viewer, which reports the drawn area back through
            // tiffViewer_CaptureEnded.
            tiffViewer.CaptureField(captionName, valueName);
        }

        public void StopCapture()
        {
            tiffViewer.CaptureEnabled = false;
        }

        public void tiffViewer_CaptureEnded(String fieldName, bool isValue, System.Windows.Rect area)
        {
            if (CaptureEnded != null)
                CaptureEnded(fieldName, isValue, area);
        }

        public void DrawField(String fieldName, bool isValue, Double top, Double left, Double bottom, Double right)
        {
            tiffViewer.DrawField(fieldName, isValue, top, left, bottom, right);
        }

        public void RemoveField(String fieldName, bool isValue)
        {
            tiffViewer.RemoveField(fieldName, isValue);
        }

        public void RemoveAllFields()
        {
            tiffViewer.RemoveAllFields();
        }

        public void ScrollToTop()
        {
            ScrollViewerControl.ScrollToTop();
            ScrollViewerControl.InvalidateVisual();
        }

        public void ScrollToEnd()
        {
            ScrollViewerControl.ScrollToEnd();
            ScrollViewerControl.InvalidateVisual();
        }

        public void ScrollToRightEnd()
        {
            ScrollViewerControl.ScrollToRightEnd();
            ScrollViewerControl.InvalidateVisual();
        }

        public void ScrollToLeftEnd()
        {
            ScrollViewerControl.ScrollToLeftEnd();
            ScrollViewerControl.InvalidateVisual();
        }

        private void ImageControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Panning starts only while either Ctrl key is held. Without Ctrl the click is left to
            // the inner viewer, for example for capture.
            if (!(System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl)
                ||
                System.Windows.Input.Keyboard.IsKeyDown(Key.RightCtrl)))
                return;
            m_buttonDown = (e.ButtonState == MouseButtonState.Pressed);
            // Measured against this control and not the scrolled content, so the origin does not
            // move as the content scrolls.
            m_startPoint = e.GetPosition(this);
            m_startOffset = new Point(ScrollViewerControl.HorizontalOffset, ScrollViewerControl.VerticalOffset);
        }

        private void ImageControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any pan, whether or not Ctrl is still held.
            m_buttonDown = false;

            if (ReleaseFocus != null)
                ReleaseFocus();
        }

        private void ImageControl_MouseMove(object sender, MouseEventArgs e)
        {
            // The cursor tracks the Ctrl state on every move: hand for panning, a cross while
            // capture is enabled, otherwise an arrow.
            if (System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl)
                ||
                System.Windows.Input.Keyboard.IsKeyDown(Key.RightCtrl))
                tiffViewer.Cursor = Cursors.Hand;
            else
                tiffViewer.Cursor = tiffViewer.CaptureEnabled ? Cursors.Cross : Cursors.Arrow;

            if (m_buttonDown)
            {
                Point position = e.GetPosition(this);
                // The offset moves opposite to the mouse. For example, with start Y 100 and start
                // offset 50, moving the mouse to Y 80 scrolls to 100 - 80 + 50 = 70, so the
                // content follows the drag upward.
                ScrollViewerControl.ScrollToVerticalOffset(m_startPoint.Y - position.Y + m_startOffset.Y);
                ScrollViewerControl.ScrollToHorizontalOffset(m_startPoint.X - position.X + m_startOffset.X);
            }
        }

        private void ImageControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the image ends a pan, so a button released outside cannot leave dragging
            // stuck on.
            m_buttonDown = false;
        }

        private void ScrollViewerControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ReleaseFocus != null)
                ReleaseFocus();
        }

        private void ScrollViewerControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ReleaseFocus != null)
                ReleaseFocus();
        }

        private void ImageControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ReleaseFocus != null)
                ReleaseFocus();
        }

        private void ScrollViewerControl_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Fires for every scroll change, including those caused by panning and by the Scroll
            // methods above.
            if (ReleaseFocus != null)
                ReleaseFocus();
        }

        private void FirstPage_Click(object sender, RoutedEventArgs e)
        {
            if (OnFirstPage != null)
				OnFirstPage(this, EventArgs.Empty);
        }

        private void PrevPage_Click(object sender, RoutedEventArgs e)
        {
            if (OnPrevPage != null)
				OnPrevPage(this, EventArgs.Empty);
        }

        private void NextPage_Click(object sender, RoutedEventArgs e)
        {
            if (OnNextPage != null)
				OnNextPage(this, EventArgs.Empty);
        }

        private void LastPage_Click(object sender, RoutedEventArgs e)
        {
            if (OnLastPage != null)
				OnLastPage(this, EventArgs.Empty);
        }

        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            if (OnZoomIn != null)
				OnZoomIn(this, EventArgs.Empty);
        }

        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            if (OnZoomOut != null)
				OnZoomOut(this, EventArgs.Empty);
        }
        
        private void ZoomTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Raises only when the text differs from what it was when the box got focus. Unchanged
            // text raises nothing.
            if (prevValue == ZoomTextBox.Text)
                return;

            if (OnZoomTextChanged != null)
                OnZoomTextChanged(this, EventArgs.Empty);
        }

        private void RotateLeft_Click(object sender, RoutedEventArgs e)
        {
            if (OnRotateLeft != null)
				OnRotateLeft(this, EventArgs.Empty);
        }

        private void RotateRight_Click(object sender, RoutedEventArgs e)
        {
            if (OnRotateRight != null)
				OnRotateRight(this, EventArgs.Empty);
        }

        private void ZoomTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits. prevValue is not updated here, so leaving the box afterwards
            // with the same text raises the event again.
            if (e.Key != Key.Return)
                return;

            if (prevValue == ZoomTextBox.Text)
                return;
            
            if (OnZoomTextChanged != null)
                OnZoomTextChanged(this, EventArgs.Empty);
        }

        private void ZoomTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            prevValue = ZoomTextBox.Text;
        }

        private void CurrPageNoTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Compared against the text captured in CurrPageNoTextBox_GotFocus, because prevValue
            // is shared with the zoom box.
            if (prevValue == CurrPageNoTextBox.Text)
                return;

            if (OnCurrPageNoChanged != null)
                OnCurrPageNoChanged(this, EventArgs.Empty);
        }

        private void CurrPageNoTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            prevValue = CurrPageNoTextBox.Text;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes and disposes the browser when the control unloads. GetBrowser creates a new
            // one on demand.
            if (webLayoutRoot.Children.Count > 0)
                ((WebBrowser)webLayoutRoot.Children[0]).Dispose();
            webLayoutRoot.Children.Clear();
        }

        private WebBrowser GetBrowser()
        {
            // The browser is created lazily and is always the panel's first and only child. This
            // lets UserControl_Unloaded clear it and a later SetUrl build a new one.
            if (webLayoutRoot.Children.Count == 0)
            {
                WebBrowser browser = new WebBrowser();

                browser.Name = "webBrowser";

                webLayoutRoot.Children.Add(browser);
            }

            return (WebBrowser)webLayoutRoot.Children[0];
        }
    }
}
