using System;

namespace KineticaRT
{
	/// <summary>
	/// Records one change made to a class: its version, date, author and what was done.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ChangeRecordAttribute : Attribute
	{
		private double version;
		private string date;
		private string author;
		private string text;

		public ChangeRecordAttribute(double version, string date, string author, string text)
		{
			this.version = version;
			this.date = date;
			this.author = author;
			this.text = text;
		}
	}

	/// <summary>
	/// Finds an object by its name; returns null when there is none of that name.
	/// </summary>
	public delegate object ObjectSearchEventHandler(string name);
}
