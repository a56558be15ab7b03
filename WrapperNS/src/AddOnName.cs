/*
 * Asks for a single package name, with a localised prompt, a text box and an OK button that closes
 * the dialog with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WrapperNS
{
	/// <summary>
	/// Asks the name of the package that the legacy add-ons become.
	/// </summary>
	public class AddOnName : Form
	{
		/// <summary>
		/// Public so the caller can read the typed name after the dialog closes.
		/// </summary>
		public TextBox AddOnNameTB;

		public AddOnName()
		{
			Label text = new Label();
			text.Text = Wrapper.RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_NAME");
			text.SetBounds(12, 12, 296, 20);
			AddOnNameTB = new TextBox();
			AddOnNameTB.SetBounds(12, 36, 296, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(233, 64, 75, 23);
			Controls.AddRange(new Control[] { text, AddOnNameTB, ok });
			// Enter answers OK. There is no Cancel button, so closing the window is the only way
			// to return another result.
			AcceptButton = ok;
			Text = Wrapper.RWGetLocalisedStr("RS_TXT_WRAPPER_LEGACY_ADD_ON");
			ClientSize = new Size(320, 99);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
