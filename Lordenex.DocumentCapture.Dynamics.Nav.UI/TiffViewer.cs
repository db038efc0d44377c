/*
 * Renders a page bitmap scaled by a zoom percentage and draws the stored caption and value
 * rectangles over it. The rectangles are kept in image pixels and scaled to view units only when
 * drawn. CaptureField arms a capture of two steps. Each step is a mouse down, moves and an up that
 * build a rectangle in view units; the rectangle is divided back into image pixels, stored through
 * DrawField and reported through CaptureEnded. The caption's drag comes first unless its name is
 * empty, and the value's drag turns capture off. Changing Image or ZoomPct measures and redraws
 * again, so the element's size always follows the scaled image.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    /// <summary>
    /// Draws one page image at the zoom, with the captured fields as rectangles over it. While
    /// capture is enabled a mouse drag marks a field: the caption's first, where there is one,
    /// then the value's. Fields are kept and reported in the image's own pixels.
    /// </summary>
    public class TiffViewer : FrameworkElement
    {
        /// <summary>
        /// The area is in image pixels, not in view units.
        /// </summary>
        public delegate void CaptureEndedEventHandler(String fieldName, bool isValue, Rect area);
        public event CaptureEndedEventHandler CaptureEnded;

        private static readonly Pen captionPen = new Pen(Brushes.Blue, 2);
        private static readonly Pen valuePen = new Pen(Brushes.Green, 2);
        /// <summary>
        /// A translucent yellow fill (alpha 40 of 255) is shared by both kinds; the pen colour
        /// tells a caption from a value.
        /// </summary>
        private static readonly Brush fieldBrush = new SolidColorBrush(Color.FromArgb(40, 255, 255, 0));

        /// <summary>
        /// Each list holds at most one rectangle per name, because DrawField removes that name
        /// first.
        /// </summary>
        private readonly List<SelectableArea> captionFields = new List<SelectableArea>();
        private readonly List<SelectableArea> valueFields = new List<SelectableArea>();
        private BitmapFrame image;
        private double zoomPct = 100;
        private string captionName = String.Empty;
        private string valueName = String.Empty;
        /// <summary>
        /// Only CaptureField clears this, and every finished drag sets it.
        /// </summary>
        private bool captionCaptured;
        /// <summary>
        /// This is non-null only while a drag is in progress, and it is in view units.
        /// </summary>
        private Point? dragStart;
        private Rect dragArea;

        public BitmapFrame Image
        {
            get { return image; }
            set
            {
                image = value;
                // Measuring again is needed as well as drawing, since the desired size is the
                // image's pixel size times the scale.
                InvalidateMeasure();
                InvalidateVisual();
            }
        }

        public Double ZoomPct
        {
            get { return zoomPct; }
            set
            {
                zoomPct = value;
                InvalidateMeasure();
                InvalidateVisual();
            }
        }

        public bool CaptureEnabled { get; set; }

        /// <summary>
        /// Device-independent units per image pixel.
        /// </summary>
        private double Scale
        {
            // For example, a ZoomPct of 150 gives 1.5, so a page 1000 pixels wide measures 1500
            // units.
            get { return zoomPct / 100; }
        }

        /// <summary>
        /// The next drag marks the value's field: the caption's is done, or there is none.
        /// </summary>
        private bool CapturingValue
        {
            // With an empty caption name, the very first drag is already the value's.
            get { return captionCaptured || captionName.Length == 0; }
        }

        public void CaptureField(string captionName, string valueName)
        {
            // Null names become empty, so CapturingValue's Length check never meets null, and an
            // empty caption name skips the caption step.
            this.captionName = captionName ?? String.Empty;
            this.valueName = valueName ?? String.Empty;
            // Resetting the step means a call in the middle of a capture starts over with the
            // caption; fields already stored are kept.
            captionCaptured = false;
            CaptureEnabled = true;
        }

        public void DrawField(string fieldName, bool isValue, double top, double left, double bottom, double right)
        {
            // Removing by name first keeps one rectangle per field and kind. The coordinates are
            // image pixels, and a Rect built from two points takes its corners in either order.
            RemoveField(fieldName, isValue);
            (isValue ? valueFields : captionFields).Add(new SelectableArea(fieldName, new Rect(new Point(left, top), new Point(right, bottom))));
            InvalidateVisual();
        }

        public void RemoveField(string fieldName, bool isValue)
        {
            (isValue ? valueFields : captionFields).RemoveAll(field => field.Name == fieldName);
            InvalidateVisual();
        }

        public void RemoveAllFields()
        {
            captionFields.Clear();
            valueFields.Clear();
            InvalidateVisual();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (image == null)
                return new Size(0, 0);
            // Uses the pixel count rather than the bitmap's DPI-based size. For example, 800×600
            // pixels at 50% measure 400×300 units.
            return new Size(image.PixelWidth * Scale, image.PixelHeight * Scale);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (image == null)
                return;

            // The page is drawn by its pixel count, so the file's resolution never changes the
            // drawn size.
            drawingContext.DrawImage(image, new Rect(0, 0, image.PixelWidth * Scale, image.PixelHeight * Scale));
            foreach (SelectableArea field in captionFields)
                drawingContext.DrawRectangle(fieldBrush, captionPen, ToView(field.Rect));
            foreach (SelectableArea field in valueFields)
                drawingContext.DrawRectangle(fieldBrush, valuePen, ToView(field.Rect));
            // The drag preview has no fill and takes the pen colour of the field it will become.
            if (dragStart.HasValue)
                drawingContext.DrawRectangle(null, CapturingValue ? valuePen : captionPen, dragArea);
        }

        private Rect ToView(Rect area)
        {
            return new Rect(area.X * Scale, area.Y * Scale, area.Width * Scale, area.Height * Scale);
        }

        /// <summary>
        /// Ctrl is left to the viewer's panning.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Returning without setting dragStart makes the move and up handlers ignore this
            // press.
            if (!CaptureEnabled || image == null || (Keyboard.Modifiers & ModifierKeys.Control) != 0)
                return;

            dragStart = e.GetPosition(this);
            // The rectangle is empty at the press point until the mouse moves.
            dragArea = new Rect(dragStart.Value, dragStart.Value);
            // Capturing the mouse keeps move and up events arriving when the pointer leaves the
            // element, so the drag always ends here.
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragStart.HasValue)
                return;

            // A Rect built from two points normalises itself, so a drag up or to the left still
            // has a positive width and height.
            dragArea = new Rect(dragStart.Value, e.GetPosition(this));
            InvalidateVisual();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!dragStart.HasValue)
                return;

            // Clearing dragStart first means the redraw that DrawField causes shows no preview.
            dragStart = null;
            ReleaseMouseCapture();
            // This converts back to image pixels. For example, at 200% a drag 100 units wide
            // starting at x=40 becomes a field 50 pixels wide starting at x=20.
            Rect area = new Rect(dragArea.X / Scale, dragArea.Y / Scale, dragArea.Width / Scale, dragArea.Height / Scale);

            bool isValue = CapturingValue;
            string fieldName = isValue ? valueName : captionName;
            // This is set on both steps; only CaptureField resets it.
            captionCaptured = true;
            // The value's field ends the capture.
            if (isValue)
                CaptureEnabled = false;

            // DrawField takes top, left, bottom and right in that order. The field is stored and
            // drawn before the event is raised, so handlers already find it in place.
            DrawField(fieldName, isValue, area.Top, area.Left, area.Bottom, area.Right);
            if (CaptureEnded != null)
                CaptureEnded(fieldName, isValue, area);
        }
    }
}
