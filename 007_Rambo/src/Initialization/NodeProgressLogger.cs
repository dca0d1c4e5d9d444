/*
 * Times loading nodes by their object id. LogNodeStarted starts a stopwatch and LogNodeFinished
 * stops it and logs the elapsed milliseconds. Each message also goes into a buffer that Flush
 * writes out as one entry, clearing both the buffer and the timings.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Elravan.Log;
using Debug = UnityEngine.Debug;

namespace Rambo.Initialization
{
	public class NodeProgressLogger
	{
		public void LogNodeFinished(IProgressProvider node)
		{
			Stopwatch startTime;
			// A finish with no recorded start is logged as an error and nothing else happens.
			if (!_providers.TryGetValue(node.GetId(), out startTime))
			{
				Tracer.LogError("Try finish progress that hasn't been started");
				return;
			}

			startTime.Stop();
			var s = string.Format("Node {0} completed in {1}", node.GetType().Name, startTime.ElapsedMilliseconds);
			Log(s);
		}

		public void LogNodeStarted(IProgressProvider node)
		{
			var sw = new Stopwatch();
			sw.Start();
			// Starting the same node again replaces its stopwatch, so the timing runs from the
			// latest start.
			_providers[node.GetId()] = sw;
			var s = string.Format("Node {0} started", node.GetType().Name);
			Log(s);
		}

		private void Log(string s)
		{
			Tracer.Log(s);
			_sb.AppendLine(s);
		}

		public void Flush()
		{
			Tracer.Log(_sb.ToString());
			_sb.Length = 0;
			_providers.Clear();
		}

		private readonly Dictionary<int, Stopwatch> _providers = new Dictionary<int, Stopwatch>(IntComparer.Instance);

		/// <summary>
		/// Static, so every logger instance appends to and flushes the same buffer.
		/// </summary>
		static private StringBuilder _sb = new StringBuilder();
	}
}
