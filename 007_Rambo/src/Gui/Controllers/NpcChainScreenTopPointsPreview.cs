using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Social;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class NpcChainScreenTopPointsPreview : MonoBehaviour
	{
		[SerializeField] private RectTransform _previewContainer =  null;
		[SerializeField] private TopDamageElement _itemPrefab =  null;

		private int _topPlayersCount = 3;
		private ICancelable _request;

		public void Init(string eventSlotId, string scoresId, IPlayerInfoManager playerInfoManager)
		{
			gameObject.SetActive(true);
			Clear();

			_request = playerInfoManager.GetNpcChainTop(eventSlotId, scoresId, CreateItems);
		}

		private void Clear()
		{
			if (_request != null)
				_request.Cancel();

			_request = null;

			// Only active children are removed, so an inactive template left in the container
			// survives.
			_previewContainer.RemoveAllChildren(z => z.activeSelf);
		}

		private void CreateItems(List<NpcChainTopEntry> entries)
		{
			// The request can answer after this object was destroyed or hidden; a null or empty
			// result keeps the current entries.
			if (this == null
				||this.gameObject == null
				|| !this.gameObject.activeSelf
				|| entries == null
				|| entries.Count <= 0)
				return;

			// Cancels the finished request and clears the old entries before the new ones are
			// built.
			Clear();


			IEnumerable<NpcChainTopEntry> top3 = entries.OrderByDescending(z=>z.Points).Take(_topPlayersCount);
			foreach (NpcChainTopEntry entryTopInfo in top3)
			{
				TopDamageElement item = _itemPrefab.gameObject.InstantiateInParent<TopDamageElement>(_previewContainer, false);
				item.Init(entryTopInfo.Name,
					entryTopInfo.Points,
					false);
			}
		}

		public void Dispose()
		{
			if (_request != null)
				_request.Cancel();

			_request = null;
		}
	}
}
