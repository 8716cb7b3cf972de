/*
 * Draws the bar graph to a bitmap with the Drawing helper and measures its purple bars, checking
 * heights against the left scale, placement by width, gap and dividers, and the room numbers and
 * labels take. It also checks a value that is not an array, change notices for the border style
 * and the unlicensed banner.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using KineticaRT.Controls;
using Xunit;

namespace KineticaRT.Tests
{
	/// <summary>
	/// The bar graph drawn through its base control, as the demonstration shows it.
	/// </summary>
	public class BarGraphTests
	{
		/// <summary>
		/// Property names recorded by OnPropertyChanged, in the order the events arrive; xUnit
		/// builds a new test object for each test, so every test starts with an empty list.
		/// </summary>
		private ArrayList changes = new ArrayList();

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			changes.Add(e.PropertyName);
		}

		/// <summary>
		/// Purple bars are what Drawing.Bars searches for, and DividerEvery 0 keeps the spacing
		/// even until a test turns dividers on.
		/// </summary>
		private static BarGraph Graph(double[] values)
		{
			BarGraph graph = new BarGraph();
			graph.BarColor = Color.Purple;
			graph.DividerEvery = 0;
			graph.Value = values;
			return graph;
		}

		[Fact]
		public void BarsStandAtTheirValuesOnTheLeftScale()
		{
			BarGraph graph = Graph(new double[] {20, 40, 60, 80});
			Rectangle[] bars = Drawing.Bars(Drawing.Draw(graph), Color.Purple);

			Assert.Equal(4, bars.Length);
			for (int i=0; i<4; i++)
			{
				Assert.Equal(bars[3].Bottom, bars[i].Bottom);
				// Heights grow with value from one shared bottom edge: if bar 3 is 160 pixels
				// tall, bar 0 must be 38 to 42.
				Assert.InRange(bars[i].Height, bars[3].Height*(i+1)/4 - 2, bars[3].Height*(i+1)/4 + 2);
			}

			graph.LeftScale.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
			graph.LeftScale.Maximum = 200;
			Rectangle[] rescaled = Drawing.Bars(Drawing.Draw(graph), Color.Purple);

			Assert.Equal(new string[] {"Maximum"}, (string[])changes.ToArray(typeof(string)));
			// Only one change notice is expected, and the tallest bar halves as 80 of a maximum of
			// 100 becomes 80 of 200.
			Assert.InRange(rescaled[3].Height, bars[3].Height/2 - 2, bars[3].Height/2 + 2);
		}

		[Fact]
		public void BarsArePlacedByBarWidthGapAndDividers()
		{
			BarGraph graph = Graph(new double[] {10, 20, 30, 40, 50, 60, 70, 80});
			int paperWidth = graph.DisplayRectangle.Width - 2*(graph.ScaleWidth + 1);
			Rectangle[] bars = Drawing.Bars(Drawing.Draw(graph), Color.Purple);

			// BarWidth 0: the bars are sized to fill the width between the scales.
			Assert.Equal(8, bars.Length);
			Assert.True(bars[7].Right - bars[0].Left > paperWidth*9/10);

			graph.BarWidth = 10;
			graph.Gap = 3;
			// A bar 10 wide plus a gap of 3 gives a 13-pixel step from one bar's left edge to the
			// next.
			bars = Drawing.Bars(Drawing.Draw(graph), Color.Purple);
			Assert.Equal(10, bars[0].Width);
			Assert.Equal(13, bars[1].Left - bars[0].Left);

			graph.DividerEvery = 2;
			bars = Drawing.Bars(Drawing.Draw(graph), Color.Purple);
			Assert.Equal(13, bars[1].Left - bars[0].Left);
			// With a divider after every second bar, the step across it grows from 13 to 16, while
			// the step inside the pair stays 13.
			Assert.Equal(16, bars[2].Left - bars[1].Left);
		}

		[Fact]
		public void NumbersAndLabelsTakeRoomFromTheBars()
		{
			BarGraph graph = Graph(new double[] {100});
			int[] heights = new int[4];
			int i = 0;

			// A single value of 100 fills the paper, so the bar's height shows the room left for
			// it in each of the four cases.
			foreach (bool numbers in new bool[] {false, true})
			{
				foreach (bool labels in new bool[] {false, true})
				{
					graph.NumbersEnabled = numbers;
					graph.LabelsEnabled = labels;
					heights[i++] = Drawing.Bars(Drawing.Draw(graph), Color.Purple)[0].Height;
				}
			}

			// none, labels, numbers, both
			Assert.True(heights[0] > heights[1] && heights[1] > heights[2] && heights[2] > heights[3]);
		}

		[Fact]
		public void AValueThatIsNoArrayShowsNoBars()
		{
			BarGraph graph = Graph(new double[] {50, 60});

			graph.Value = "fifty";

			Assert.Equal(0, graph.BarCount);
			Assert.Equal(0, Drawing.Count(Drawing.Draw(graph), Color.Purple));
		}

		[Fact]
		public void ABorderStyleChangeIsToldAndMovesTheDisplayRectangle()
		{
			BarGraph graph = new BarGraph();
			graph.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
			int inset = graph.DisplayRectangle.X;

			graph.BorderStyle = BorderStyles.None;
			// The second assignment repeats the same style, and the test expects it to raise no
			// second notice.
			graph.BorderStyle = BorderStyles.None;

			Assert.True(inset > 0);
			Assert.Equal(0, graph.DisplayRectangle.X);
			Assert.Equal(new string[] {"BorderStyle"}, (string[])changes.ToArray(typeof(string)));
		}

		[Fact]
		public void AnUnlicensedGraphDrawsTheDemoBanner()
		{
			BarGraph graph = new BarGraph();
			License licence;

			LicenseManager.IsValid(typeof(BarGraph), graph, out licence);

			Assert.NotEqual("Run", licence.LicenseKey);
			Assert.True(Drawing.Count(Drawing.Draw(graph), Color.Red) > 0);
		}
	}
}
