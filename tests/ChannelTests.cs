/*
 * Tests how a channel's range, tool tip and values reach a bar graph, and that a simulated sine
 * array sends arrays forming one wave cycle that moves over time.
 */
using System;
using System.Collections;
using System.Threading;
using KineticaRT.Channels;
using KineticaRT.Controls;
using KineticaRT.Servers.Simulate;
using KineticaRT.Values;
using Xunit;

namespace KineticaRT.Tests
{
	public class ChannelTests
	{
		private ArrayList arrays = new ArrayList();

		/// <summary>
		/// Makes the protected SetValue callable, so the test can push arrays of any length.
		/// </summary>
		private class TestChannel : NumericChannel
		{
			public void Send(double[] values)
			{
				SetValue(new DoubleArray(values));
			}
		}

		[Fact]
		public void AGraphTakesItsSourceChannelsRangeToolTipAndValues()
		{
			TestChannel channel = new TestChannel();
			BarGraph graph = new BarGraph();
			channel.Minimum = -20;
			channel.Maximum = 80;
			channel.ToolTip = "Level";

			graph.SourceChannel = channel;
			Assert.Equal(-20, graph.LeftScale.Minimum);
			Assert.Equal(80, graph.LeftScale.Maximum);
			Assert.Equal(-20, graph.RightScale.Minimum);
			Assert.Equal(80, graph.RightScale.Maximum);
			Assert.Equal("Level", graph.ToolTipText);

			channel.Send(new double[3]);
			Assert.Equal(3, graph.BarCount);
			channel.Send(new double[5]);
			Assert.Equal(5, graph.BarCount);

			// A range change made after the channel is attached still reaches the graph's scale.
			channel.Maximum = 120;
			Assert.Equal(120, graph.RightScale.Maximum);
		}

		private void OnValueChanged(IChannel sender, Value v)
		{
			// Values arrive on another thread, so additions and reads of the list share this lock.
			lock (arrays)
				arrays.Add(((DoubleArray)v).ToDoubleArray());
		}

		[Fact]
		public void ASineArrayGivesAWaveOfItsElementsThatMoves()
		{
			SineArray source = new SineArray();
			source.NoOfElements = 8;
			source.Maximum = 100;
			source.Period = 1;
			source.PhaseOffset = 0.125;
			source.ValueChanged += new ValueChangedEventHandler(OnValueChanged);

			source.Connect();
			// Waits up to 50 sleeps of 100 ms, five seconds in all, for three arrays to arrive.
			for (int i=0; i<50 && arrays.Count < 3; i++)
				Thread.Sleep(100);

			Assert.True(arrays.Count >= 3);
			lock (arrays)
			{
				foreach (double[] values in arrays)
				{
					double sum = 0;
					Assert.Equal(8, values.Length);
					foreach (double v in values)
					{
						Assert.InRange(v, 0, 100);
						sum += v;
					}
					// One whole cycle along the elements: they average the middle of the range.
					Assert.InRange(sum/8, 49.999, 50.001);
				}
				// The first element differs between the first and third arrays, which shows the
				// wave moves.
				Assert.NotEqual(((double[])arrays[0])[0], ((double[])arrays[2])[0]);
			}
		}
	}
}
