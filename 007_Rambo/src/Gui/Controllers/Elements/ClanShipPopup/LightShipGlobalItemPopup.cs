using UnityEngine;
using System.Collections.Generic;
using Rambo.Models;
using UnityEngine.Events;
using lanvetor.rambo.defData;
using Elravan.Locale;
using UnityEngine.UI;
using Rambo.Views.Behaviours;

namespace Rambo.Gui.Controllers.Elements.ClanShipPopup {
	public class LightShipGlobalItemPopup : GlobalItemPopupBase {
		
		[SerializeField]
		private GameObject _buttonsContainer;

		[SerializeField]
		private Text _title;

		[SerializeField]
		private Text _cantAttackText;

		[SerializeField]
		private RectTransform _rect;

		[SerializeField]
		private Text _buttonText;

		private ClanInfoManager.ClanMemberInfo _member;

		/// <summary>
		/// _member is set before the shared Init runs, because that Init reads it to decide whether
		/// attacks are used up.
		/// </summary>
		public void Init(ClanInfoManager.ClanMemberInfo member, bool isEnemy, DefData defs, Dictionary<CanvasButtonType, UnityAction> entries) {
			_member = member;
			_title.text = _member.playerInfo.Name;
			Init(defs, entries);

			_buttonText.text = isEnemy ? Locale.TryGet("preview_base") : Locale.TryGet("view_clan");
		}

		public void Init(string title, DefData defs, Dictionary<CanvasButtonType, UnityAction> entries) {
			_title.text = title;
			Init(defs, entries);
		}

		/// <summary>
		/// A member whose wins reach the number of win point entries can no longer be attacked, so
		/// buttons are hidden and the popup is shrunk to a fixed 320 by 160.
		/// </summary>
		private void Init(DefData defs, Dictionary<CanvasButtonType, UnityAction> entries) {
			_callbacks = entries;
			if (_member != null) {
				if (_member.warMember.winsCount >= defs.clanWar.winPoints.Length) {
					_cantAttackText.gameObject.SetActive(true);
					_buttonsContainer.SetActive(false);
					_rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 320);
					_rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 160);
					return;
				}
			}
			_cantAttackText.gameObject.SetActive(false);
			_buttonsContainer.SetActive(true);
		}

		public void OnVisitClicked() {
			InvokeCallback(CanvasButtonType.PreviewBase);
		}
	}
}
