/*
 * Checks how a scale maps values to fractions of its range and where it draws threshold marks on a
 * bitmap.
 */
using System;
using System.Drawing;
using KineticaRT.Controls;
using Xunit;

namespace KineticaRT.Tests
{
	public class ScaleTests
	{
		[Fact]
		public void ValueToFractionIsNotClampedToTheRange()
		{
			Scale scale = new Scale(1);
			scale.Minimum = 50;
			scale.Maximum = 150;

			// The fraction is (value − minimum) / (maximum − minimum): (0 − 50) / 100 gives −0.5,
			// and 200 gives 1.5.
			Assert.Equal(0.5, scale.ValueToFraction(100));
			Assert.Equal(-0.5, scale.ValueToFraction(0));
			Assert.Equal(1.5, scale.ValueToFraction(200));
		}

		private static Bitmap Draw(Scale scale)
		{
			Bitmap b = new Bitmap(40, 200);
			Graphics g = Graphics.FromImage(b);
			g.Clear(Color.White);
			// The scale is drawn across a white bitmap 40 by 200 pixels, so marks can be found by
			// their colour.
			scale.Draw(g, new Rectangle(0, 0, 40, 200), ScaleOrientations.Right, new Font("Tahoma", 8), 0);
			g.Dispose();
			return b;
		}

		[Fact]
		public void ThresholdsAreMarkedAtTheirValuesWhileEnabled()
		{
			Scale scale = new Scale(0, ScaleMarkPositions.Below, ScaleMarkPositions.Below);
			Threshold low = new Threshold();
			Threshold high = new Threshold();
			low.Value = 25;
			low.MarkColor = Color.Lime;
			high.Value = 75;
			high.MarkColor = Color.Magenta;
			scale.Thresholds = new ThresholdCollection(new Threshold[] {low, high});

			Bitmap b = Draw(scale);
			Rectangle[] lowMarks = Drawing.Bars(b, Color.Lime);
			Rectangle[] highMarks = Drawing.Bars(b, Color.Magenta);
			Assert.Equal(1, lowMarks.Length);
			// On 200 rows, 25 sits three quarters of the way down, near row 150, and 75 a quarter
			// down, near row 50.
			Assert.InRange(lowMarks[0].Top + lowMarks[0].Height/2, 149, 151);
			Assert.Equal(1, highMarks.Length);
			Assert.InRange(highMarks[0].Top + highMarks[0].Height/2, 49, 51);

			scale.ThresholdsEnabled = false;
			b = Draw(scale);
			Assert.Equal(0, Drawing.Count(b, Color.Lime) + Drawing.Count(b, Color.Magenta));
		}
	}
}
