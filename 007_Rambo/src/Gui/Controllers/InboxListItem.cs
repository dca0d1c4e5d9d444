/*
 * One selectable row of the inbox list. Init picks the icon, title and send date, and ViewType
 * maps the message type to the body view the window shows. The Selected setter restyles the row
 * and raises Select, which the window's selection group relies on. The icon comes from a sprite
 * map or, for an active event mission, loads asynchronously behind a throbber; that loader is
 * released on reload or on destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Gui.Controllers.Inbox.ButtonSlot;
using Rambo.Gui.Controllers.Inbox.Competition;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	public class InboxListItem : MonoBehaviour, ISelectable
	{
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private GameObject _throbber;
		[SerializeField]
		private Text _title;
        [SerializeField]
        private Text _date;
		[SerializeField]
		private Image _back;
		[SerializeField]
		private Image _timeBack;
		[SerializeField]
		private Material _unviewedMaterial;
		[SerializeField]
		private ColorsMap _colorsMap;
		[SerializeField]
		private SpritesMap _spritesMap;		

		private bool _selected;
		private IResource<Sprite> _iconLoader;
		private IDataCenter _dataCenter;

		/// <summary>
		/// Offer and chest share the collect slot view; types not listed here fall back to
		/// InboxMessageView through ViewType.
		/// </summary>
		private Dictionary<string, Type> Views = new Dictionary<string, Type>
		{
			{ "offer", typeof(InboxCollectSlotView) },
			{ "chest", typeof(InboxCollectSlotView) },
			{ "message", typeof(InboxMessageView) },
			{ "globalOffer", typeof(InboxGlobalOfferView) },
			{ "event", typeof(InboxEventView) },
			{ "npcChain", typeof(InboxNpcChainView) },
			{ "headhunting", typeof(InboxHeadhuntingView) },
			{ "competition", typeof(InboxCompetitionView) },
			{ "url", typeof(InboxMessageWithUrlView) },
		};

		public event Action<ISelectable> Select;

		public InboxMessage InboxItemData { get; private set; }

		public Type ViewType { get { return Views.ContainsKey(InboxItemData.type) ? Views[InboxItemData.type] : typeof(InboxMessageView); } }

		public void Init(IDataCenter dataCenter, InboxMessage inboxItemData)
		{
			InboxItemData = inboxItemData;
			_dataCenter = dataCenter;
			
			bool isIconDynamic = false;
			// Default icon for message and any unlisted types; offer and chest map to fixed sprite
			// ids.
			string iconId = "inboxMessage";
			switch (InboxItemData.type)
			{
				case "offer":
					iconId = "globalOffer";
					break;
				case "chest":
					iconId = "limitedChest";
					break;
				// Event messages use the active event mission's defId as an asset id, but only
				// when such a mission exists; otherwise the default icon stays.
				case "event":
				{
					var missionState = dataCenter.Missions.GetActiveEventMission();
				    if (missionState != null)
				    {
				        isIconDynamic = true;
				        iconId = missionState.defId;
				    }
				}
				    break;
			}

			if (isIconDynamic)
			{
				// Any earlier loader is released first; the throbber shows until SetIcon receives
				// the loaded sprite.
				DisposeLoader();
				_icon.gameObject.SetActive(false);
				_throbber.SetActive(true);
				_iconLoader = ResourceStorage.Instance.Get<Sprite>(iconId);
				_iconLoader.GetAsset(SetIcon);
			}
			else
			{
				SetIcon(_spritesMap.GetSprite(iconId));
			}			
			_title.text = inboxItemData.title.Localize().ToUpperInvariant();
			var sendAt = Converter.GetDateTimeFromUnixTime((long)_dataCenter.InboxModel.GetMessageSendingTime(InboxItemData));
			// Written day/month/year without zero padding, so day 5 of month 3 prints as 5/3/
			// followed by the year.
			_date.text = string.Format("{0}/{1}/{2}", sendAt.Day, sendAt.Month, sendAt.Year);
			UpdateView();
		}

		private void SetIcon(Sprite sprite)
		{
			_throbber.SetActive(false);
			_icon.gameObject.SetActive(true);
			_icon.sprite = sprite;
		}

		public bool Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				// Assigning the current value does nothing, so Select is raised only when the
				// value changes to true.
				if (_selected == value) return;
				_selected = value;
				UpdateView();
				if (_selected && Select != null)
				{
					Select(this);
				}
			}
		}

		private void UpdateView()
		{
			_back.sprite = _spritesMap[_selected ? "back_selected" : "back_unselected"];
			_timeBack.sprite = _spritesMap[_selected ? "time_selected" : "time_unselected"];
			_title.color = _colorsMap[_selected ? "selected" : "unselected"];
			var isViewed = _dataCenter.InboxModel.IsMessageViewed(InboxItemData);
			// Unviewed messages get the special material and viewed ones the default; this is
			// evaluated again on every selection change.
			_back.material = isViewed ? null : _unviewedMaterial;
		}

		public void OnTap()
		{
			Selected = true;
		}

		private void DisposeLoader()
		{
			if (_iconLoader != null)
			{
				_iconLoader.Dispose();
			}
			_iconLoader = null;
		}

		#region MonoBehaviour Methods

		/// <summary>
		/// Releases a pending icon load when the row is destroyed, as happens on every list
		/// rebuild.
		/// </summary>
		private void OnDestroy()
		{
			DisposeLoader();
		}

		#endregion
	}
}
