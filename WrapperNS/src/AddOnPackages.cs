/*
 * Offers a checkable list of items, answered with OK or Cancel through DialogResult. AddOnList is
 * public and starts empty, so the caller fills it and reads its checked items.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WrapperNS
{
	/// <summary>
	/// The legacy add-ons found, to check those that go into the new package.
	/// </summary>
	public class AddOnPackages : Form
	{
		public ListView AddOnList;

		public AddOnPackages()
		{
			AddOnList = new ListView();
			// Check boxes mark which entries are chosen. View.List shows the entries in a plain
			// list with no columns.
			AddOnList.CheckBoxes = true;
			AddOnList.View = View.List;
			AddOnList.SetBounds(12, 12, 356, 200);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(212, 220, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(293, 220, 75, 23);
			Controls.AddRange(new Control[] { AddOnList, ok, cancel });
			// Enter maps to OK and Escape to Cancel, giving the same DialogResult as the buttons.
			AcceptButton = ok;
			CancelButton = cancel;
			Text = Wrapper.RWGetLocalisedStr("RS_TXT_WRAPPER_LEGACY_ADD_ON");
			ClientSize = new Size(380, 255);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
