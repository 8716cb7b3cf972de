using System;
using System.Collections;
using System.Drawing;
using Xunit;

// The controls are built and drawn on one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KineticaRT.Tests
{
	/// <summary>
	/// Draws a control onto a bitmap and finds its bars there.
	/// </summary>
	public class Drawing
	{
		public static Bitmap Draw(System.Windows.Forms.Control c)
		{
			Bitmap b = new Bitmap(c.Width, c.Height);
			c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
			return b;
		}

		public static int Count(Bitmap b, Color c)
		{
			int n = 0;
			for (int x=0; x<b.Width; x++)
				for (int y=0; y<b.Height; y++)
					if (b.GetPixel(x, y).ToArgb() == c.ToArgb())
						n++;
			return n;
		}

		/// <summary>
		/// The bars in color c, from left to right: each a rectangle of the columns and rows it fills.
		/// </summary>
		public static Rectangle[] Bars(Bitmap b, Color c)
		{
			ArrayList bars = new ArrayList();
			Rectangle bar = Rectangle.Empty;

			for (int x=0; x<b.Width; x++)
			{
				int top = -1, bottom = -1;
				for (int y=0; y<b.Height; y++)
				{
					if (b.GetPixel(x, y).ToArgb() == c.ToArgb())
					{
						if (top < 0) top = y;
						bottom = y;
					}
				}
				if (top >= 0 && bar.Width > 0 && bar.Top == top)
					bar.Width++;
				else
				{
					if (bar.Width > 0) bars.Add(bar);
					bar = (top >= 0) ? new Rectangle(x, top, 1, bottom - top + 1) : Rectangle.Empty;
				}
			}
			if (bar.Width > 0) bars.Add(bar);
			return (Rectangle[])bars.ToArray(typeof(Rectangle));
		}
	}
}
