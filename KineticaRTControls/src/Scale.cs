using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace KineticaRT.Controls
{
	/// <summary>
	/// Which side of a scale's line a mark stands on. Across a scale drawn ScaleOrientations.Right,
	/// Above is the left-hand side of the line and Below the right-hand side.
	/// </summary>
	public enum ScaleMarkPositions
	{
		Above,
		Below
	}

	/// <summary>
	/// How a scale is drawn. Right: upright, Minimum at the bottom and Maximum at the top, as a
	/// level scale turned a quarter turn so that it reads upwards, its numbers written level.
	/// </summary>
	public enum ScaleOrientations
	{
		Right
	}

	/// <summary>
	/// A value marked on a scale in a color of its own.
	/// </summary>
	public class Threshold
	{
		private double value;
		private Color markColor;
		private ScaleMarkPositions markPosition;

		public Threshold()
		{
			value = 0.0;
			markColor = Color.Red;
			markPosition = ScaleMarkPositions.Above;
		}

		/// <summary>
		/// Gets or sets the value the threshold marks.
		/// </summary>
		public double Value
		{
			set { this.value = value; }
			get { return value; }
		}

		/// <summary>
		/// Gets or sets the color of the threshold's mark.
		/// </summary>
		public Color MarkColor
		{
			set { markColor = value; }
			get { return markColor; }
		}

		/// <summary>
		/// Gets or sets which side of the scale's line the threshold's mark stands on.
		/// </summary>
		public ScaleMarkPositions MarkPosition
		{
			set { markPosition = value; }
			get { return markPosition; }
		}
	}

	/// <summary>
	/// The thresholds of a scale.
	/// </summary>
	public class ThresholdCollection : CollectionBase
	{
		public ThresholdCollection(Threshold[] thresholds)
		{
			foreach (Threshold t in thresholds)
				List.Add(t);
		}
	}

	/// <summary>
	/// An upright scale of values, with major and minor marks, numbers and threshold marks.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Scale
	{
		private const double VERY_SMALL_DOUBLE = 1e-10;
		private const int MAJOR_MARK = 6;
		private const int MINOR_MARK = 3;
		private const int THRESHOLD_MARK = 6;

		private bool numbersEnabled;
		private ScaleMarkPositions majorMarkPosition, minorMarkPosition;
		private bool enabled;
		private double minimum, maximum;
		private double majorMarksStart, majorMarksRepeat;
		private int minorMarksDivisions;
		private Color color;
		private ThresholdCollection thresholds;
		private bool thresholdsEnabled;

		public event PropertyChangedEventHandler PropertyChanged;
		public event KineticaRT.ObjectSearchEventHandler ObjectSearch;

		/// <summary>
		/// A scale with its marks Above its line.
		/// </summary>
		/// <param name="numbers">1 writes the value beside each major mark; 0 writes no numbers</param>
		public Scale(int numbers) : this(numbers, ScaleMarkPositions.Above, ScaleMarkPositions.Above)
		{
		}

		/// <summary>
		/// A scale with its marks on the sides given. The line is drawn at the edge of the scale's
		/// area opposite its major marks, so that those marks and the numbers beside them fall inside.
		/// </summary>
		/// <param name="numbers">1 writes the value beside each major mark; 0 writes no numbers</param>
		/// <param name="majorMarkPosition">the side of the line the major marks stand on</param>
		/// <param name="minorMarkPosition">the side of the line the minor marks stand on</param>
		public Scale(int numbers, ScaleMarkPositions majorMarkPosition, ScaleMarkPositions minorMarkPosition)
		{
			this.numbersEnabled = (numbers != 0);
			this.majorMarkPosition = majorMarkPosition;
			this.minorMarkPosition = minorMarkPosition;
			enabled = true;
			minimum = 0.0;
			maximum = 100.0;
			majorMarksStart = 0.0;
			majorMarksRepeat = 10.0;
			minorMarksDivisions = 5;
			color = Color.Black;
			thresholds = new ThresholdCollection(new Threshold[0]);
			thresholdsEnabled = true;
		}

		/// <summary>
		/// Gets or sets whether the scale is shown.
		/// </summary>
		[Description("Gets or sets whether the scale is shown"), DefaultValue(true)]
		public bool Enabled
		{
			set
			{
				if (enabled != value)
				{
					enabled = value;
					OnPropertyChanged("Enabled");
				}
			}
			get { return enabled; }
		}

		/// <summary>
		/// Gets or sets the value at the bottom of the scale.
		/// </summary>
		[Description("Gets or sets the value at the bottom of the scale"), DefaultValue(0.0)]
		public double Minimum
		{
			set
			{
				if (minimum != value)
				{
					minimum = value;
					OnPropertyChanged("Minimum");
				}
			}
			get { return minimum; }
		}

		/// <summary>
		/// Gets or sets the value at the top of the scale.
		/// </summary>
		[Description("Gets or sets the value at the top of the scale"), DefaultValue(100.0)]
		public double Maximum
		{
			set
			{
				if (maximum != value)
				{
					maximum = value;
					OnPropertyChanged("Maximum");
				}
			}
			get { return maximum; }
		}

		/// <summary>
		/// Gets or sets the value of the first major mark.
		/// </summary>
		[Description("Gets or sets the value of the first major mark"), DefaultValue(0.0)]
		public double MajorMarksStart
		{
			set
			{
				if (majorMarksStart != value)
				{
					majorMarksStart = value;
					OnPropertyChanged("MajorMarksStart");
				}
			}
			get { return majorMarksStart; }
		}

		/// <summary>
		/// Gets or sets the distance between major marks, in values; only a distance above 0 is taken.
		/// </summary>
		[Description("Gets or sets the distance between major marks (above 0)"), DefaultValue(10.0)]
		public double MajorMarksRepeat
		{
			set
			{
				if (value > 0 && majorMarksRepeat != value)
				{
					majorMarksRepeat = value;
					OnPropertyChanged("MajorMarksRepeat");
				}
			}
			get { return majorMarksRepeat; }
		}

		/// <summary>
		/// Gets or sets the number of divisions between two major marks; 1 gives no minor marks.
		/// </summary>
		[Description("Gets or sets the number of divisions between two major marks (1 or more)"), DefaultValue(5)]
		public int MinorMarksDivisions
		{
			set
			{
				if (value < 1) value = 1;
				if (minorMarksDivisions != value)
				{
					minorMarksDivisions = value;
					OnPropertyChanged("MinorMarksDivisions");
				}
			}
			get { return minorMarksDivisions; }
		}

		/// <summary>
		/// Gets or sets the color of the scale's line, marks and numbers.
		/// </summary>
		[Description("Gets or sets the color of the scale")]
		public Color Color
		{
			set
			{
				if (color != value)
				{
					color = value;
					OnPropertyChanged("Color");
				}
			}
			get { return color; }
		}

		/// <summary>
		/// Gets or sets the thresholds marked on the scale.
		/// </summary>
		[Description("Gets or sets the thresholds marked on the scale")]
		public ThresholdCollection Thresholds
		{
			set
			{
				if (thresholds != value)
				{
					thresholds = value;
					OnPropertyChanged("Thresholds");
				}
			}
			get { return thresholds; }
		}

		/// <summary>
		/// Gets or sets whether the thresholds' marks are shown.
		/// </summary>
		[Description("Gets or sets whether the thresholds' marks are shown"), DefaultValue(true)]
		public bool ThresholdsEnabled
		{
			set
			{
				if (thresholdsEnabled != value)
				{
					thresholdsEnabled = value;
					OnPropertyChanged("ThresholdsEnabled");
				}
			}
			get { return thresholdsEnabled; }
		}

		/// <summary>
		/// Gives where v lies on the scale: 0 at Minimum, 1 at Maximum, outside that range when v is.
		/// </summary>
		public double ValueToFraction(double v)
		{
			return (v - minimum) / (maximum - minimum);
		}

		/// <summary>
		/// Draws the scale in rect.
		/// </summary>
		/// <param name="offset">pixels the scale is moved to the right by</param>
		public void Draw(Graphics g, Rectangle rect, ScaleOrientations orientation, Font font, int offset)
		{
			Pen p;
			Brush b;
			int x, y, k;
			double range, d, v, v0;
			bool major;

			range = maximum - minimum;
			if (range <= 0)
				return;

			p = new Pen(color, 1);
			b = new SolidBrush(color);

			rect.X += offset;
			x = (majorMarkPosition == ScaleMarkPositions.Above) ? rect.Right - 1 - THRESHOLD_MARK : rect.Left + THRESHOLD_MARK;
			g.DrawLine(p, x, rect.Top, x, rect.Bottom);

			// Marks are stepped as BarGraph's dividers step them: from the major mark at or below Minimum.
			d = majorMarksRepeat / minorMarksDivisions;
			for (v0=majorMarksStart; v0>minimum; v0-=majorMarksRepeat) ;

			for (k=0; (v = v0 + k*d) <= maximum + VERY_SMALL_DOUBLE; k++)
			{
				if (v < minimum - VERY_SMALL_DOUBLE)
					continue;

				y = YPos(rect, v);
				major = (k % minorMarksDivisions == 0) && (v >= majorMarksStart - VERY_SMALL_DOUBLE);
				if (major)
				{
					g.DrawLine(p, x, y, x + Side(majorMarkPosition)*MAJOR_MARK, y);
					if (numbersEnabled)
						DrawNumber(g, x, y, v, font, b);
				}
				else
					g.DrawLine(p, x, y, x + Side(minorMarkPosition)*MINOR_MARK, y);
			}

			if (thresholdsEnabled)
			{
				foreach (Threshold t in thresholds)
				{
					Brush tb;
					int x0;

					if (t.Value < minimum || t.Value > maximum)
						continue;
					x0 = (t.MarkPosition == ScaleMarkPositions.Above) ? x - THRESHOLD_MARK : x + 1;
					tb = new SolidBrush(t.MarkColor);
					g.FillRectangle(tb, x0, YPos(rect, t.Value) - 1, THRESHOLD_MARK, 3);
					tb.Dispose();
				}
			}

			p.Dispose();
			b.Dispose();
		}

		/// <summary>
		/// A scale has no source of its own to connect to.
		/// </summary>
		public void Connect()
		{
		}

		public void Disconnect()
		{
		}

		private int YPos(Rectangle rect, double v)
		{
			return (int)(rect.Bottom - rect.Height*ValueToFraction(v));
		}

		private static int Side(ScaleMarkPositions position)
		{
			return (position == ScaleMarkPositions.Above) ? -1 : 1;
		}

		private void DrawNumber(Graphics g, int x, int y, double v, Font font, Brush b)
		{
			string number = v.ToString();
			SizeF size = g.MeasureString(number, font);
			RectangleF rt = new RectangleF(x + MAJOR_MARK + 1, y - size.Height/2, size.Width, size.Height);

			if (majorMarkPosition == ScaleMarkPositions.Above)
				rt.X = x - MAJOR_MARK - size.Width;

			// libgdiplus draws a string that lies wholly outside the clip all the same: such a number is left out.
			if (g.IsVisible(rt))
				g.DrawString(number, font, b, rt);
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
