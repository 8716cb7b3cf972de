using System;
using System.Drawing;
using System.Windows.Forms;

namespace KineticaRT.Demonstrations
{
	/// <summary>
	/// The base of the demonstration forms: a tab control, a Close button, the configuration that
	/// holds the demonstration's sources, and an information area on the right that can be shown or hidden.
	/// </summary>
	public class DemoForm : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.TabControl tabControl;
		protected System.Windows.Forms.Button cmdClose;
		protected Configuration configuration;

		/// <summary>
		/// Whether the information area is shown.
		/// </summary>
		protected bool bDisplayInfo;

		private Size openSize;

		public DemoForm()
		{
			configuration = new Configuration();
			bDisplayInfo = true;
			openSize = Size.Empty;
			// The demonstrations lay themselves out in pixels: their controls are not scaled to the font.
			AutoScale = false;

			tabControl = new System.Windows.Forms.TabControl();
			tabControl.Location = new Point(8, 8);
			tabControl.Name = "tabControl";

			cmdClose = new System.Windows.Forms.Button();
			cmdClose.Name = "cmdClose";
			cmdClose.Size = new Size(88, 24);
			cmdClose.Text = "Close";
			cmdClose.Click += new EventHandler(cmdClose_Click);
		}

		/// <summary>
		/// Finds a source of the configuration by its name; null when there is none.
		/// </summary>
		protected object configuration_ObjectSearch(string name)
		{
			return configuration.Children[name];
		}

		/// <summary>
		/// Gives ctrl the shape of the option button sender (by its Tag), when that button is checked.
		/// </summary>
		protected void setShape(object sender, KineticaRT.Controls.Control ctrl)
		{
			RadioButton button = sender as RadioButton;

			if (button != null && button.Checked)
				ctrl.Shape = (KineticaRT.Controls.Shapes)int.Parse(button.Tag.ToString());
		}

		/// <summary>
		/// Gives ctrl the border style of the option button sender (by its text), when that button is checked.
		/// </summary>
		protected void setBorderStyle(object sender, KineticaRT.Controls.Control ctrl)
		{
			RadioButton button = sender as RadioButton;

			if (button != null && button.Checked)
				ctrl.BorderStyle = (KineticaRT.Controls.BorderStyles)Enum.Parse(typeof(KineticaRT.Controls.BorderStyles), button.Text.Replace(" ", ""), true);
		}

		/// <summary>
		/// Shows or hides the threshold marks of a scale.
		/// </summary>
		protected void enableThresholds(bool enable, KineticaRT.Controls.Scale scale)
		{
			scale.ThresholdsEnabled = enable;
		}

		/// <summary>
		/// Shows the grid's selected object with the values it has now.
		/// </summary>
		protected void configurePropertyGrid(PropertyGrid grid)
		{
			grid.Refresh();
		}

		/// <summary>
		/// Lays out the form when it is resized.
		/// </summary>
		protected virtual void Demo_Resize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Gives target the location and size of source.
		/// </summary>
		protected void MatchControlAspect(System.Windows.Forms.Control target, System.Windows.Forms.Control source)
		{
			target.Location = source.Location;
			target.Size = source.Size;
		}

		protected void HideShowInforArea(bool show)
		{
			HideShowInforArea(show, null);
		}

		/// <summary>
		/// Shows the information area, widening the form to the size it had when the area was last
		/// hidden, or hides it by narrowing the form to its minimum width; then updates the buttons.
		/// </summary>
		protected void HideShowInforArea(bool show, Button button)
		{
			bDisplayInfo = show;
			if (show)
			{
				if (openSize.Width > Width)
					Size = openSize;
			}
			else if (Width > MinimumSize.Width)
			{
				openSize = Size;
				Width = MinimumSize.Width;
			}
			UpdateInformationButtonLabels(show ? "Information <<" : "Information >>", button);
		}

		/// <summary>
		/// Shows label on the button that was clicked.
		/// </summary>
		protected virtual void UpdateInformationButtonLabels(string label, Button button)
		{
			if (button != null)
				button.Text = label;
		}

		private void cmdClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
