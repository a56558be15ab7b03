using System.Drawing;
using System.Windows.Forms;

namespace WrapperNS
{
	/// <summary>
	/// Shows the staging folder that the legacy add-on installers are run into while it is open.
	/// </summary>
	public class AddOnInstall : Form
	{
		public TextBox AddOnRSLocationTB;

		public AddOnInstall()
		{
			Label text = new Label();
			text.Text = Wrapper.RWGetLocalisedStr("RS_TXT_WRAPPER_ADD_ON_INSTALL");
			text.SetBounds(12, 12, 456, 48);
			AddOnRSLocationTB = new TextBox();
			AddOnRSLocationTB.ReadOnly = true;
			AddOnRSLocationTB.SetBounds(12, 64, 456, 20);
			Button done = new Button();
			done.Text = "OK";
			done.DialogResult = DialogResult.OK;
			done.SetBounds(393, 96, 75, 23);
			Controls.AddRange(new Control[] { text, AddOnRSLocationTB, done });
			AcceptButton = done;
			Text = Wrapper.RWGetLocalisedStr("RS_TXT_WRAPPER_LEGACY_ADD_ON");
			ClientSize = new Size(480, 131);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
