/*
 * Shows progress for a long job: a label for the current file, a bar with 1000 steps and a message
 * list that follows its newest line. Callers set FileCount, FileProgress and Importing, then call
 * UpdateProgress, which turns the share of files done into a bar position through SetProgress.
 * Every update calls Application.DoEvents so the window repaints between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StringExtractor
{
    /// <summary>
    /// Progress window: the current file, a progress bar and the list of messages.
    /// </summary>
    public class ProgressDialog : Form
    {
        private Label mCurrentFile;
        private ProgressBar mProgressBar;
        private ListBox mMessages;

        public ProgressDialog()
        {
            mCurrentFile = new Label();
            mCurrentFile.Dock = DockStyle.Top;
            mCurrentFile.Height = 24;
            mCurrentFile.TextAlign = ContentAlignment.MiddleLeft;
            mProgressBar = new ProgressBar();
            mProgressBar.Dock = DockStyle.Top;
            // A range of 1000 gives SetProgress steps of a thousandth of the whole.
            mProgressBar.Maximum = 1000;
            mMessages = new ListBox();
            mMessages.Dock = DockStyle.Fill;
            mMessages.HorizontalScrollbar = true;
            // Controls added later are docked first, so the label ends up at the very top, the bar
            // under it, and the list fills the rest.
            Controls.Add(mMessages);
            Controls.Add(mProgressBar);
            Controls.Add(mCurrentFile);
            ClientSize = new Size(640, 360);
            Text = "String Extractor";
        }

        /// <summary>Files to go through, for UpdateProgress.</summary>
        public int FileCount { get; set; }

        /// <summary>Files gone through, for UpdateProgress.</summary>
        public int FileProgress { get; set; }

        /// <summary>Importing: the files take the bar from 0.1 to 1; exporting: from 0 to 0.9.</summary>
        public bool Importing { get; set; }

        public void AddMessage(string message)
        {
            mMessages.Items.Add(message);
            // Scrolls so the message just added is visible.
            mMessages.TopIndex = mMessages.Items.Count - 1;
            Application.DoEvents();
        }

        public void SetCurrentFile(string filename)
        {
            mCurrentFile.Text = filename;
            Application.DoEvents();
        }

        public void SetProgress(float progress)
        {
            // Clamps to 0..1 so Value stays inside the bar's range: 0.55 gives 550, 1.3 gives 1000
            // and -0.2 gives 0.
            mProgressBar.Value = (int)(mProgressBar.Maximum * Math.Max(0.0f, Math.Min(1.0f, progress)));
            Application.DoEvents();
        }

        public void UpdateProgress()
        {
            // With FileCount 4 and FileProgress 1, files is 0.25, so importing gives 0.325 and
            // exporting gives 0.225. A FileCount of 0 gives 0 instead of dividing by zero.
            float files = FileCount > 0 ? (float)FileProgress / FileCount : 0.0f;
            SetProgress(Importing ? 0.1f + 0.9f * files : 0.9f * files);
        }
    }
}
