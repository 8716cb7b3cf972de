/*
 * Builds the demonstration form afresh for each test and disposes of it afterwards, finding its
 * controls by name at any depth. The tests check that the graph finds its sine source by name,
 * that its bars move, and that check boxes and option buttons stay in step with the graph's
 * properties in both directions. They also check that the two buttons switch the side panels and
 * the form's width.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BarGraphDemonstration;
using KineticaRT.Controls;
using KineticaRT.Servers.Simulate;
using Xunit;

namespace KineticaRT.Tests
{
	/// <summary>
	/// The demonstration's form and its simulated source, as Main builds them.
	/// </summary>
	public class DemoTests : IDisposable
	{
		private BarGraphDemo demo = new BarGraphDemo();

		public void Dispose()
		{
			demo.Dispose();
		}

		private System.Windows.Forms.Control Find(string name)
		{
			// Searches nested controls as well and takes the first match, so each name must exist
			// on the form.
			return demo.Controls.Find(name, true)[0];
		}

		private BarGraph Graph
		{
			get { return (BarGraph)Find("barGraphStandard"); }
		}

		[Fact]
		public void TheGraphFindsItsSourceByNameInTheConfiguration()
		{
			// The source comes from the configuration: 64 elements and a maximum of 100, which
			// both scales take on.
			Assert.True(Graph.SourceChannel is SineArray);
			Assert.Equal(64, Graph.BarCount);
			Assert.Equal(100, Graph.LeftScale.Maximum);
			Assert.Equal(100, Graph.RightScale.Maximum);

			// A name not found in the configuration leaves the graph with no channel.
			Graph.Source = "NoSuchSource";
			Assert.Null(Graph.SourceChannel);
		}

		[Fact]
		public void TheGraphShowsTheMovingSinewave()
		{
			Rectangle[] before = Drawing.Bars(Drawing.Draw(Graph), Graph.BarColor);
			// 600 ms is long enough for the moving wave to change the height of the first bar.
			Thread.Sleep(600);
			Rectangle[] after = Drawing.Bars(Drawing.Draw(Graph), Graph.BarColor);

			Assert.True(before.Length > 10);
			Assert.NotEqual(before[0].Height, after[0].Height);
		}

		[Fact]
		public void TheCheckboxesSwitchThresholdsNumbersAndLabels()
		{
			((CheckBox)Find("chkEnableThresholds")).Checked = true;
			((CheckBox)Find("chkNumbersEnabled")).Checked = true;
			((CheckBox)Find("chkLabelsEnabled")).Checked = true;

			Assert.True(Graph.LeftScale.ThresholdsEnabled && Graph.RightScale.ThresholdsEnabled);
			Assert.True(Graph.NumbersEnabled);
			Assert.True(Graph.LabelsEnabled);

			((CheckBox)Find("chkEnableThresholds")).Checked = false;
			Assert.False(Graph.LeftScale.ThresholdsEnabled || Graph.RightScale.ThresholdsEnabled);
		}

		[Fact]
		public void TheOptionButtonsSetBorderStyleAndShape()
		{
			Assert.Equal(BorderStyles.Raised, Graph.BorderStyle);
			Assert.Equal(Shapes.Rectangle, Graph.Shape);

			((RadioButton)Find("optBorderStyleRoundedwithInset")).Checked = true;
			((RadioButton)Find("optShapeEllipse")).Checked = true;

			Assert.Equal(BorderStyles.RoundedWithInset, Graph.BorderStyle);
			Assert.Equal(Shapes.Ellipse, Graph.Shape);
		}

		[Fact]
		public void ChangesMadeToTheGraphCheckTheirOptions()
		{
			// Setting properties in code must check the matching option buttons and check box.
			Graph.BorderStyle = BorderStyles.Indented;
			Graph.Shape = Shapes.RoundedRectangle;
			Graph.LabelsEnabled = true;

			Assert.True(((RadioButton)Find("optBorderStyleIndented")).Checked);
			Assert.True(((RadioButton)Find("optShapeRoundedRectangle")).Checked);
			Assert.True(((CheckBox)Find("chkLabelsEnabled")).Checked);
		}

		[Fact]
		public void ThePropertiesAndInformationButtonsSwitchThePanels()
		{
			Button properties = (Button)Find("cmdShowProperties");
			Button information = (Button)Find("cmdShowStdBarGraphInfo");
			demo.Show();
			// The width is recorded once the form is shown, before any panel is switched.
			int openWidth = demo.Width;

			properties.PerformClick();
			Assert.True(Find("groupBarGraphProperties").Visible);
			Assert.False(Find("groupStdBarGraphInfo").Visible);
			Assert.Equal("Properties <<", properties.Text);
			Assert.Equal("Information >>", information.Text);

			properties.PerformClick();
			Assert.Equal("Properties >>", properties.Text);
			// Closing the open panel shrinks the form to its minimum width.
			Assert.Equal(demo.MinimumSize.Width, demo.Width);

			information.PerformClick();
			Assert.True(Find("groupStdBarGraphInfo").Visible);
			Assert.Equal("Information <<", information.Text);
			// Opening the information panel brings the form back to its earlier width.
			Assert.Equal(openWidth, demo.Width);
		}
	}
}
