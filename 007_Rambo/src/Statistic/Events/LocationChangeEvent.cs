/*
 * Builds a location-change statistics event that reports the previous location plus FPS, quality
 * level and memory readings, with each property sent under its JsonName key. One static FpsMeter
 * is shared by every instance. InitFpsMeter creates it once on a GameObject that survives scene
 * loads, and it must exist before ResetFpsMeter, Init or InitFromReplay run. Init maps a GameState
 * to a location string and InitFromReplay uses the replay string. Both then copy the meter's
 * current min, max and average FPS, while FillData adds system memory on its own.
 */
using JsonFx.Json;
using Elravan.Native.DeviceInfo;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.LocationChange)]
	public class LocationChangeEvent : TrackEventRequest
	{
		private const string LocationBase = "base";
		private const string LocationReplay = "replay";
		private const string LocationScouting = "scouting";
		private const string LocationAttack = "attack";
		private const string LocationGlobalMap = "global_map";
		private const string LocationCarrier = "carrier";
		private const string LocationClanGlobalMap = "clan_global_map";
		private const string LocationNpcChainGlobalMap = "npc_chain_global_map";

		private static FpsMeter _fpsMeter;

		public LocationChangeEvent()
		{
		}

		[JsonName("previous_location")]
		public string PreviousLocation { get; private set; }

		[JsonName("min_fps")]
		public int MinFps { get; private set; }

		[JsonName("max_fps")]
		public int MaxFps { get; private set; }

		[JsonName("avg_fps")]
		public int AvgFps { get; private set; }

		[JsonName("memory_amount")]
		public float MemoryAmount { get; private set; }

		[JsonName("quality_settings")]
		public int QualitySettings { get; private set; }

		public static void InitFpsMeter()
		{
			// Repeat calls return here, so only one meter object is ever created.
			if (_fpsMeter != null)
				return;
			var go = new GameObject("LocationFpsMeter");
			_fpsMeter = go.AddComponent<FpsMeter>();
			GameObject.DontDestroyOnLoad(go);
		}

		public static void ResetFpsMeter()
		{
			// Clearing here starts a fresh measuring window; InitCommon only reads the meter and
			// never clears it.
			_fpsMeter.Clear();
		}

		public void Init(GameState state)
		{
			PreviousLocation = GetPrevLocation(state);
			InitCommon();
		}

		public void InitFromReplay()
		{
			PreviousLocation = LocationReplay;
			InitCommon();
		}

		private void InitCommon()
		{
			// These are snapshots taken when Init or InitFromReplay runs, not live values.
			QualitySettings = UnityEngine.QualitySettings.GetQualityLevel();
			MinFps = _fpsMeter.MinFps;
			MaxFps = _fpsMeter.MaxFps;
			AvgFps = _fpsMeter.AverageFps;
		}

		private string GetPrevLocation(GameState state)
		{
			// Checks run in this order and the first match wins; a state that is both a location
			// and a fight is reported as base.
			if (GameStateTools.IsLocation(state) || GameStateTools.IsOurMine(state))
				return LocationBase;
			if (GameStateTools.IsPreview(state))
				return LocationScouting;
			if (GameStateTools.IsFight(state))
				return LocationAttack;
			if (GameStateTools.IsGlobalMap(state))
				return LocationGlobalMap;
			if (GameStateTools.IsCarrier(state))
				return LocationCarrier;
			if (GameStateTools.IsClanGlobalMap(state))
				return LocationClanGlobalMap;
			if (GameStateTools.IsNpcChainGlobalMap(state))
				return LocationNpcChainGlobalMap;
			// An unmatched state is logged and gives null, so PreviousLocation stays null in the
			// sent event.
			Elravan.Log.Tracer.LogError("Unknown previous location " + state, Elravan.Log.TagType.Statistics);
			return null;
		}

		public override void FillData(IDeviceInfoProvider deviceInfo)
		{
			// Memory comes from Unity's SystemInfo in megabytes, not from the deviceInfo argument.
			MemoryAmount = SystemInfo.systemMemorySize;
		}
	}
}
