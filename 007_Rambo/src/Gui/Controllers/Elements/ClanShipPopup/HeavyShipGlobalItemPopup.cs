using UnityEngine;
using System.Collections.Generic;
using lanvetor.rambo.clanData;
using UnityEngine.Events;
using Elravan.Locale;
using UnityEngine.UI;
using Rambo.Views.Behaviours;

namespace Rambo.Gui.Controllers.Elements.ClanShipPopup {
	/// <summary>
	/// Map popup for a clan's heavy ship, showing the war point multiplier and a visit button.
	/// </summary>
	public class HeavyShipGlobalItemPopup : GlobalItemPopupBase {
		
		[SerializeField]
		private Text _title;

		[SerializeField]
		private Text _description;

		[SerializeField]
		private Text _pointMult;

		[SerializeField]
		private GameObject _buttonsBlock;

		[SerializeField]
		private Text _buttonText;
		
		private ClanDataBase _clan;

		public void Init(ClanDataBase clan, ClanDataBase ownClan, Dictionary<CanvasButtonType, UnityAction> entries) {
			_clan = clan;
			_callbacks = entries;

			_pointMult.text = "x " + ownClan.war.multiplier;
			// With the enemy carrier at zero health the buttons stay hidden; nothing here shows
			// them again.
			if (ownClan.war.enemyCarrierHealth <= 0) {
				_buttonsBlock.SetActive(false);
			}

			// Own clan gets the clan view label; any other clan gets the base preview label.
			_buttonText.text = _clan.id == ownClan.id ? Locale.TryGet("view_clan") : Locale.TryGet("preview_base");
		}

		public void OnVisitClicked() {
			InvokeCallback(CanvasButtonType.PreviewBase);
		}
	}
}
