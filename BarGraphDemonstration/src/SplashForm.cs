using System;
using System.Drawing;
using System.Windows.Forms;

namespace KineticaRT.Demonstrations
{
	/// <summary>
	/// Shown while the demonstration loads: a borderless form whose one child, the title, gives its size.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		public SplashForm()
		{
			Label lblTitle = new Label();

			lblTitle.BackColor = Color.SteelBlue;
			lblTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			lblTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			lblTitle.ForeColor = Color.White;
			lblTitle.Location = new Point(0, 0);
			lblTitle.Size = new Size(400, 160);
			lblTitle.Text = "BarGraph Component Demonstration\n\nLoading...";
			lblTitle.TextAlign = ContentAlignment.MiddleCenter;

			Controls.Add(lblTitle);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
		}

		/// <summary>
		/// Paints the title once the splash is placed, before the message loop goes idle: the main
		/// form is built when it does, and nothing paints while it is.
		/// </summary>
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(Controls[0].Refresh));
		}
	}
}
