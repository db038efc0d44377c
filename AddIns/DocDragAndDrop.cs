using System.Drawing;
using System.Windows.Forms;

namespace Dalrodex.DocumentCapture.Dynamics.Nav
{
    /// <summary>
    /// The drop area that the drag-and-drop add-ins host. It shows the page's text and tells the
    /// page which files are dropped on it, as event 1 with a FilesDropped message.
    /// </summary>
    public class DocDragAndDrop
    {
        public delegate void NAVControlAddInEventHandler(int index, string data);

        public event NAVControlAddInEventHandler ControlAddInEvent;

        private string currentValue = string.Empty;
        private Label area;

        /// <summary>
        /// Height of the area in pixels; a host that wants another one sets it before
        /// CreateControl.
        /// </summary>
        public int Height { get; set; } = 220;

        public string Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                currentValue = value;
                if (area != null)
                    area.Text = value;
            }
        }

        public Control CreateControl()
        {
            area = new Label();
            area.AllowDrop = true;
            area.BorderStyle = BorderStyle.FixedSingle;
            area.TextAlign = ContentAlignment.MiddleCenter;
            area.Size = new Size(400, Height);
            area.Text = currentValue;
            area.DragEnter += Area_DragEnter;
            area.DragDrop += Area_DragDrop;
            return area;
        }

        private void Area_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Area_DragDrop(object sender, DragEventArgs e)
        {
            // Anything but files, such as dragged text, is ignored.
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null || ControlAddInEvent == null)
                return;

            AddInEventHelper eventHelper = new AddInEventHelper("FilesDropped");
            foreach (string file in files)
                eventHelper.AddValue("File", file);
            ControlAddInEvent(1, eventHelper.GetData());
        }
    }
}
