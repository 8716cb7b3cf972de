using System;
using System.Threading;

namespace KineticaRT.Servers.Simulate
{
	/// <summary>
	/// A simulated source: an array of NoOfElements values along a sinewave that travels along the
	/// array. Element i at time t (seconds since Connect) is
	/// Minimum + (Maximum - Minimum) * (1 + sin(2 pi (t / Period - i * PhaseOffset))) / 2.
	/// </summary>
	public class SineArray : KineticaRT.Channels.NumericChannel
	{
		private const int UPDATE_RATE = 200;	// milliseconds between two steps

		private int noOfElements;
		private double period;
		private double phaseOffset;
		private int startTime;
		private System.Threading.Timer timer;

		public SineArray()
		{
			noOfElements = 1;
			period = 10.0;
			phaseOffset = 0.0;
			timer = null;
		}

		/// <summary>
		/// Gets or sets the number of values in the array; taken at the next step.
		/// </summary>
		public int NoOfElements
		{
			set { noOfElements = value; }
			get { return noOfElements; }
		}

		/// <summary>
		/// Gets or sets the time of one cycle of the wave, in seconds; taken at the next step.
		/// </summary>
		public double Period
		{
			set { period = value; }
			get { return period; }
		}

		/// <summary>
		/// Gets or sets how far the wave is behind from one element to the next, in cycles; taken at the next step.
		/// </summary>
		public double PhaseOffset
		{
			set { phaseOffset = value; }
			get { return phaseOffset; }
		}

		/// <summary>
		/// Starts the source: it gives its first array now and a new one every UPDATE_RATE milliseconds.
		/// </summary>
		public void Connect()
		{
			if (timer == null)
			{
				startTime = Environment.TickCount;
				Step(null);
				timer = new System.Threading.Timer(new TimerCallback(Step), null, UPDATE_RATE, UPDATE_RATE);
			}
		}

		private void Step(object state)
		{
			double t = (Environment.TickCount - startTime) / 1000.0;
			double[] values = new double[noOfElements];
			int i;

			for (i=0; i<values.Length; i++)
				values[i] = Minimum + (Maximum - Minimum) * (1 + Math.Sin(2 * Math.PI * (t / period - i * phaseOffset))) / 2;

			SetValue(new KineticaRT.Values.DoubleArray(values));
		}
	}
}
