using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer
{
    /// <summary>
    /// Shows what a long step is doing and how far it has come.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label captionLabel = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();

        public ProgressForm()
        {
            Text = "Document Capture Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 76);

            captionLabel.SetBounds(12, 12, 336, 20);
            progressBar.SetBounds(12, 40, 336, 23);
            Controls.Add(captionLabel);
            Controls.Add(progressBar);
        }

        public void SetCaption(string caption)
        {
            captionLabel.Text = caption;
        }

        /// <summary>
        /// Percent done; values outside 0 to 100 show as the nearer end.
        /// </summary>
        public void SetProgress(int percent)
        {
            progressBar.Value = Math.Max(0, Math.Min(100, percent));
        }
    }
}
