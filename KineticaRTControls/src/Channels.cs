using System;
using System.ComponentModel;

namespace KineticaRT.Channels
{
	/// <summary>
	/// Raised by a channel when its value changes.
	/// </summary>
	public delegate void ValueChangedEventHandler(IChannel sender, KineticaRT.Values.Value v);

	/// <summary>
	/// A source of values.
	/// </summary>
	public interface IChannel
	{
		event ValueChangedEventHandler ValueChanged;
		event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets the channel's current value.
		/// </summary>
		KineticaRT.Values.Value Value { get; }
	}

	/// <summary>
	/// A channel that describes itself with a tooltip.
	/// </summary>
	public interface IInfoChannel : IChannel
	{
		string ToolTip { get; }
	}

	/// <summary>
	/// A channel whose values lie in a range.
	/// </summary>
	public interface INumericChannel : IChannel
	{
		double Minimum { get; }
		double Maximum { get; }
	}

	/// <summary>
	/// A channel of numbers with a range, a tooltip and the format its numbers are written in.
	/// </summary>
	public class NumericChannel : IInfoChannel, INumericChannel
	{
		private KineticaRT.Values.Value value;
		private double minimum, maximum;
		private string toolTip;
		private string format;
		private int decimalDigits;

		public event ValueChangedEventHandler ValueChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public NumericChannel()
		{
			value = null;
			minimum = 0.0;
			maximum = 100.0;
			toolTip = "";
			format = "N";
			decimalDigits = 2;
		}

		/// <summary>
		/// Gets the channel's current value.
		/// </summary>
		public KineticaRT.Values.Value Value
		{
			get { return value; }
		}

		/// <summary>
		/// Gets or sets the lowest value of the channel's range.
		/// </summary>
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
		/// Gets or sets the highest value of the channel's range.
		/// </summary>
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
		/// Gets or sets the text that describes the channel.
		/// </summary>
		public string ToolTip
		{
			set
			{
				if (toolTip != value)
				{
					toolTip = value;
					OnPropertyChanged("ToolTip");
				}
			}
			get { return toolTip; }
		}

		/// <summary>
		/// Gets or sets the format string the channel's numbers are written with.
		/// </summary>
		public string Format
		{
			set
			{
				if (format != value)
				{
					format = value;
					OnPropertyChanged("Format");
				}
			}
			get { return format; }
		}

		/// <summary>
		/// Gets or sets the number of decimal digits the channel's numbers are written with.
		/// </summary>
		public int DecimalDigits
		{
			set
			{
				if (decimalDigits != value)
				{
					decimalDigits = value;
					OnPropertyChanged("DecimalDigits");
				}
			}
			get { return decimalDigits; }
		}

		/// <summary>
		/// Sets the channel's value and tells its listeners.
		/// </summary>
		protected void SetValue(KineticaRT.Values.Value v)
		{
			value = v;
			if (ValueChanged != null)
				ValueChanged(this, v);
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
