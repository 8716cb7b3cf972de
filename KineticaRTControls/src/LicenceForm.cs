using System;
using System.Drawing;
using System.Windows.Forms;

namespace KineticaRT.Controls
{
	/// <summary>
	/// Asks for the licence key of a control type at design time. OK stores the key as entered under
	/// HKLM\SOFTWARE\RHS Dordano\(type), value RegKey, where the control's licence provider reads it;
	/// Cancel stores nothing. The form checks nothing itself.
	/// </summary>
	public class LicenceForm : System.Windows.Forms.Form
	{
		private string typeName;
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.TextBox txtKey;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		public LicenceForm(string typeName)
		{
			this.typeName = typeName;

			lblPrompt = new System.Windows.Forms.Label();
			txtKey = new System.Windows.Forms.TextBox();
			cmdOK = new System.Windows.Forms.Button();
			cmdCancel = new System.Windows.Forms.Button();

			lblPrompt.Location = new Point(8, 8);
			lblPrompt.Size = new Size(336, 32);
			lblPrompt.Text = "Please enter the licence key for " + typeName + ":";

			txtKey.Location = new Point(8, 44);
			txtKey.Size = new Size(336, 20);

			cmdOK.Location = new Point(176, 76);
			cmdOK.Size = new Size(80, 24);
			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Click += new EventHandler(cmdOK_Click);

			cmdCancel.Location = new Point(264, 76);
			cmdCancel.Size = new Size(80, 24);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			ClientSize = new Size(352, 108);
			Controls.AddRange(new System.Windows.Forms.Control[] {lblPrompt, txtKey, cmdOK, cmdCancel});
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Licence Key";
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			Microsoft.Win32.RegistryKey regKey;

			regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\RHS Dordano\\" + typeName);
			regKey.SetValue("RegKey", txtKey.Text);
			regKey.Close();
		}
	}
}
