// Stand-in for the Internet Explorer WebBrowser ActiveX control (AxSHDocVw.AxWebBrowser), which
// cannot run here: there is no COM. It has only the members that BarGraphDemo uses, and shows the
// text of the local page that Navigate names, with the markup taken out.
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	/// <summary>
	/// Shows the text of a local HTML page.
	/// </summary>
	public class AxWebBrowser : System.Windows.Forms.TextBox, ISupportInitialize
	{
		private ContainerControl containingControl;
		private AxHost.State ocxState;

		public AxWebBrowser()
		{
			Multiline = true;
			ReadOnly = true;
			ScrollBars = ScrollBars.Vertical;
			BackColor = System.Drawing.SystemColors.Window;
		}

		public ContainerControl ContainingControl
		{
			set { containingControl = value; }
			get { return containingControl; }
		}

		/// <summary>
		/// The ActiveX control's saved state; the stand-in has none of its own and keeps what it is given.
		/// </summary>
		public AxHost.State OcxState
		{
			set { ocxState = value; }
			get { return ocxState; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Shows the page at URL, a local file path (\ or / between its folders); the other arguments are not used.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			string html;

			try
			{
				html = File.ReadAllText(URL.Replace('\\', Path.DirectorySeparatorChar));
			}
			catch (IOException)
			{
				Text = "The page " + URL + " cannot be displayed.";
				return;
			}

			html = Regex.Replace(html, @"\s+", " ");
			html = Regex.Replace(html, @"<head.*</head>", "", RegexOptions.IgnoreCase);
			html = Regex.Replace(html, @"<(br|/p|/h\d|/li|/div)[^>]*>", "\n", RegexOptions.IgnoreCase);
			html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));

			StringBuilder text = new StringBuilder();
			foreach (string line in html.Split('\n'))
			{
				if (line.Trim().Length > 0)
					text.Append(line.Trim() + Environment.NewLine + Environment.NewLine);
			}
			Text = text.ToString();
		}
	}
}
