/*
 * Shows a message above a scrollable list of file entries, answered with OK or Cancel through
 * DialogResult. The title, message and entries are all supplied by the caller.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace WrapperNS
{
	/// <summary>
	/// A message over a list of files, answered with OK or Cancel.
	/// </summary>
	public class ModalErrorList : Form
	{
		public ModalErrorList(string title, string message, ArrayList files)
		{
			Label text = new Label();
			text.Text = message;
			text.Dock = DockStyle.Top;
			text.Height = 40;
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			list.HorizontalScrollbar = true;
			// Each entry is shown through its ToString. The items are copied at construction, so
			// later changes to files don't reach the list.
			list.Items.AddRange(files.ToArray());
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			// Right-to-left flow puts the first added button, Cancel, at the right edge and OK to
			// its left.
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			// Controls added later dock first, so buttons takes the bottom and text the top before
			// list fills the space left between them.
			Controls.Add(list);
			Controls.Add(text);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			Text = title;
			ClientSize = new Size(480, 320);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
