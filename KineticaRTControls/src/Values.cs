using System;

namespace KineticaRT.Values
{
	/// <summary>
	/// The base of all values passed from channels to controls.
	/// </summary>
	public class Value
	{
	}

	/// <summary>
	/// A value holding an array of doubles.
	/// </summary>
	public class DoubleArray : Value
	{
		private double[] array;

		public DoubleArray(double[] array)
		{
			this.array = array;
		}

		/// <summary>
		/// Gets the array that this value holds.
		/// </summary>
		public double[] ToDoubleArray()
		{
			return array;
		}
	}

	/// <summary>
	/// Values with a special meaning.
	/// </summary>
	public sealed class Values
	{
		/// <summary>
		/// The value given where the value offered is not of a type that can be shown.
		/// </summary>
		public static readonly Value TypeMismatch = new Value();

		private Values()
		{
		}
	}
}
