/*
 * Aggregates child progress providers into one. TotalVolume is the sum of the children's volumes,
 * cached until Add changes the set, and Update recomputes the summed progress and a joined loading
 * text. UpdateStarted and UpdateFinished also log node timings. Once the finished count equals the
 * number of children, the timing log is flushed and the children are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elravan.Log;

namespace Rambo.Initialization
{
	public class NodeProgressProvider : IProgressProvider, IProgressObserver
	{
		private const string SEPARATOR = " / ";

		private bool _totalVolumeIsDirty = true;
		private float _totalVolume;

		private HashSet<IProgressProvider> _providers = new HashSet<IProgressProvider>();
		private StringBuilder _loadingText = new StringBuilder();
		private NodeProgressLogger _progressLogger = new NodeProgressLogger();

		public void Clear()
		{
			_providers.Clear();
		}

		public float TotalVolume
		{
			get
			{
				if (_totalVolumeIsDirty)
				{
					_totalVolume = _providers.Sum(p => p.TotalVolume);
					_totalVolumeIsDirty = false;
				}

				return _totalVolume;
			}
		}

		public float CurrentProgress { get; private set; }
		public string LoadingText { get; private set; }

		/// <summary>
		/// Adding the same provider twice is ignored and does not mark the volume as stale.
		/// </summary>
		public void Add(IProgressProvider progress)
		{
			if (_providers.Contains(progress))
				return;

			_providers.Add(progress);
			_totalVolumeIsDirty = true;
		}

		public void UpdateStarted(IProgressProvider progress)
		{
			_progressLogger.LogNodeStarted(progress);
			Update(progress);
		}

		public void UpdateFinished(IProgressProvider progress)
		{
			// Counted before the comparison below, so the final finish triggers the flush. The
			// counter is not reset when the children are cleared.
			finishedCount++;
			_progressLogger.LogNodeFinished(progress);
			Update(progress);

			if (finishedCount == _providers.Count)
			{
				_progressLogger.Flush();
				_providers.Clear();
			}
		}

		public void Update(IProgressProvider progress)
		{
			// Progress is the sum of the children's absolute progress, in the same units as
			// TotalVolume, not a fraction.
			CurrentProgress = _providers.Sum(p => p.CurrentProgress);

			_loadingText.Length = 0;

			foreach (var node in _providers)
			{
				// Children with empty text are skipped, so no double separators appear.
				if(string.IsNullOrEmpty(node.LoadingText)) continue;
				
				_loadingText.Append(node.LoadingText);
				_loadingText.Append(SEPARATOR);
			}

			// The trailing separator is trimmed only when the buffer is longer than
			// SEPARATOR.Length + 1 (4 characters): "A / B / " becomes "A / B".
			if (_loadingText.Length > SEPARATOR.Length + 1)
			{
				_loadingText = _loadingText.Remove(_loadingText.Length - SEPARATOR.Length, SEPARATOR.Length);
			}

			LoadingText = _loadingText.ToString();
		}

		private int finishedCount;
	}
}
