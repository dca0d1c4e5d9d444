/*
 * Builds and maintains the carousel of NPC chain entries. When player chain data is absent, Init
 * subscribes to npcChainsChanged and waits. Otherwise it listens for per-item changes, rebuilds
 * the entry list and creates the carousel if none exists. FillEntries keeps events present in
 * player data and reported by HasEvent, and merges events that share a chainsSetId into one entry
 * that carries child data. It sorts by availability group, then by remaining time. Item changes
 * and element requests trigger Reinit, which tears down the carousel and runs Init again. ShowItem
 * scrolls to an entry, possibly found through a child id, and clears its highlight later.
 */
using System.Collections;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Gui.Carousel;
using Rambo.Gui.Data;
using Rambo.Tools;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Rambo.Gui.Controllers.NpcChain {
	internal class NpcChainSelectScreenContent : ScreenCarouselContent<NpcChainSelectScreenElementData> {
		/// <summary>
		/// Sort keys for OrderBy: completed chains come first, then active ones, then those that
		/// are locked by level or missing from player data.
		/// </summary>
		private const int CompletedOrder = 0;
		private const int ActiveOrder = 1;
		private const int NotAvailableOrder = 2;
		private const float EventShowingDuration = 3f;
		
		[SerializeField] private Text _noElementsToShowWarning;
		
		private readonly HashSet<string> _npcChainsSets = new HashSet<string>();


		public override void Init() {
			// The unsubscribe before each subscribe keeps repeated Init calls, including those
			// from Reinit, from attaching the same handler twice.
			if (_logic.Data.self.npcChains == null) {
				_logic.Data.self.npcChainsChanged -= OnNpcChainsChanged;
				_logic.Data.self.npcChainsChanged += OnNpcChainsChanged;
				return;
			}
			_logic.Data.self.npcChains.ItemChanged -= OnItemChanged;
			_logic.Data.self.npcChains.ItemChanged += OnItemChanged;

			FillEntries();

			if (_carousel == null) {
				_carousel = new Carousel<NpcChainSelectScreenElementData>(
					_scrollRect,
					this,
					null,
					_itemPrefab.RectTransform().rect.size
				);
				_carousel.Init(_entries);
			}

			_scrollRect.Content.GetChildren(z => z.activeSelf, _ => _noElementsToShowWarning.gameObject.SetActive(false));
		}
		
		private IEnumerator DelayedDisableHighlightForData(NpcChainSelectScreenElementData data, float delay) {
			yield return new WaitForSeconds(delay);
			data.Highlight = false;
		}
		
		private int GetEntryOrder(NpcChainSelectScreenElementData entry) {
			// A player below the event's minimum level sees it as not available even when the
			// event exists in their data.
			if (_logic.Data.self.npcChains == null || _dataCenter.PlayerModel.Level < _dataCenter.NpcChainsModel.GetMinLevel(entry.NpcChainEventDefId)) {
				return NotAvailableOrder;
			}

			ChainEvent chainEvent = _logic.Data.self.npcChains.ContainsKey(entry.NpcChainEventDefId) ? _logic.Data.self.npcChains[entry.NpcChainEventDefId] : null;
			if (chainEvent == null) {
				return NotAvailableOrder;
			}
			return chainEvent.state == (int)ChainEventState.Completed ? CompletedOrder : ActiveOrder;
		}

		private void FillEntries() {
			_npcChainsSets.Clear();
			List<NpcChainSelectScreenElementData> entries = new List<NpcChainSelectScreenElementData>();
			Dictionary<string, NpcChainEntity> events = _logic.Defs.npcChains.events;
			foreach (KeyValuePair<string, NpcChainEntity> entity in events) {
				// Skips events absent from player data or not reported by HasEvent. It also skips
				// later events of a set that is already listed, so the first event of a set met
				// while enumerating the dictionary represents the whole set.
				if(!_logic.Data.self.npcChains.ContainsKey(entity.Key) || !_logic.Queries.NpcChain.HasEvent(entity.Key) || entity.Value.chainsSetId != null && _npcChainsSets.Contains(entity.Value.chainsSetId)) {
					continue;
				}

				int currentStageIndex = _logic.Queries.NpcChain.GetCurrentStageIndex(entity.Key);
				NpcChainSelectScreenElementData dataForView = new NpcChainSelectScreenElementData(entity.Key, entity.Value, currentStageIndex, _logic.Defs.npcChains.restrictions);
				entries.Add(dataForView);

				if (entity.Value.chainsSetId != null) {
					_npcChainsSets.Add(entity.Value.chainsSetId);
					
					// Only set entries get child data; GetScrollEntry uses it to map a child event
					// id to the entry that represents its set.
					dataForView.SetChildsData(_logic);
				}
			}
			_entries.Clear();
			// Example: a completed chain sorts before an active one regardless of time; two active
			// chains with 500 and 200 remaining are ordered 200, then 500.
			_entries.AddRange(entries.OrderBy(GetEntryOrder).ThenBy(z => DurationOrder(z.NpcChainEventDefId)));
		}

		public override void ShowItem(string element, bool highlight = true, Action cb = null) {
			var data = GetScrollEntry(element);
			if (data == null) {
				return;
			}

			data.Highlight = highlight;
			float delay = EventShowingDuration;

			_carousel.ScrollTo(data, cb);
			// The coroutine clears the highlight after EventShowingDuration seconds; Reinit and
			// Dispose stop it early, leaving the flag as it was.
			StartCoroutine(DelayedDisableHighlightForData(data, delay));
		}
		
		private long DurationOrder(string defId) {
			// Remaining time as duration minus elapsed, for example 3600 - 1000 = 2600; smaller
			// values sort earlier.
			return _dataCenter.NpcChainsModel.GetDuration(defId) - _dataCenter.NpcChainsModel.GetElapsed(defId);
		}

		public override ICarouselItem<NpcChainSelectScreenElementData> Create(RectTransform parent) {
			var npcChainElement = _itemPrefab.gameObject.InstantiateInParent<NpcChainSelectScreenElement>(parent);
			npcChainElement.SetEnvironment(_dataCenter, _guiManager, _logic);
			// Elements can ask for a full rebuild through ReinitRequired, which runs the same path
			// as a data change.
			npcChainElement.ReinitRequired += Reinit;
			return npcChainElement;
		}

		private void OnNpcChainsChanged(Dictionary<string, ChainEvent> events) {
			// The handler detaches itself, so it fires once per wait; Init attaches it again if
			// the chain data is still null.
			_logic.Data.self.npcChainsChanged -= OnNpcChainsChanged;
			Reinit();
		}

		private void OnItemChanged(string id, ChainEvent chainEvent) {
			Reinit();
		}

		private void Reinit() {
			StopAllCoroutines();
			// Before the carousel exists, which happens while waiting for chain data, there is
			// nothing to clear, so Init simply builds it.
			if (_carousel == null) {
				Init();
				return;
			}
			_carousel.Clear();
			_carousel = null;
			_scrollRect.Content.RemoveAllChildren(_ => _ != null);
			Init();
		}

		public void Dispose() {
			StopAllCoroutines();
			_logic.Data.self.npcChainsChanged -= OnNpcChainsChanged;
			if (_logic.Data.self.npcChains != null) {
				_logic.Data.self.npcChains.ItemChanged -= OnItemChanged;
			}
		}

		
		protected override NpcChainSelectScreenElementData GetScrollEntry(string element)
		{		
			//Not found
			if (_entries == null) {
				return null;
			}
			
			var foundData = _entries.FirstOrDefault(z => z.NpcChainEventDefId == element);
			// If the id is missing or points at a child entry, look for a set entry whose
			// ChildsData contains the id, falling back to a direct id match for entries without
			// children.
			if (foundData == null || foundData.IsChildItem) {
				return _entries.FirstOrDefault(z => z.ChildsData != null ? z.ChildsData.Any(x => x.NpcChainEventDefId == element) : z.NpcChainEventDefId == element);
			}
			return foundData;
		}
	}
}
