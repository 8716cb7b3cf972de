using System;
using System.Collections;
using KineticaRT.Servers.Simulate;

namespace KineticaRT.Demonstrations
{
	/// <summary>
	/// The objects of a demonstration, each under its name.
	/// </summary>
	public class Configuration
	{
		private Hashtable children;

		public Configuration()
		{
			children = new Hashtable();
		}

		/// <summary>
		/// Gets the objects of the configuration, each under its name.
		/// </summary>
		public Hashtable Children
		{
			get { return children; }
		}

		/// <summary>
		/// Starts the sources among the children.
		/// </summary>
		public void Connect()
		{
			foreach (object child in children.Values)
			{
				SineArray source = child as SineArray;
				if (source != null)
					source.Connect();
			}
		}
	}
}
