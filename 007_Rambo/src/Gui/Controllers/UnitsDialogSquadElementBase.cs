/*
 * Base view for one squad slot. It shows a hero card and a unit icon with a count, or an add
 * button wherever one of them is missing. SetEnvironment must come before Init, which throws
 * otherwise. Init records the slot ids and resets to the empty layout, and InitSquad then fills in
 * the hero and units from a Squad. Clicks are forwarded to the two public Action fields with the
 * element itself as argument. Dispose clears those fields, releases the icon resource and destroys
 * the object.
 */
using System;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using RSG;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class UnitsDialogSquadElementBase : MonoBehaviour, IDisposable
	{
		[SerializeField] HeroCardInfoMediator _heroCard;
		[SerializeField] protected GameObject _addHeroButton;
		[SerializeField] protected GameObject _addUnitButton;
		[SerializeField] protected GameObject _unitIcon;
		[SerializeField] protected Image _unitImage;
		[SerializeField] protected Text _unitCountText;
		[SerializeField] protected Text _title;
		
		public int SquadId { get; protected set; }
		public int Index { get; protected set; }

		public Action<UnitsDialogSquadElementBase> HeroChangeClicked;
		public Action<UnitsDialogSquadElementBase> UnitChangeClicked;

		protected ISharedLogic _logic;
		protected IDataCenter _dataCenter;
		/// <summary>
		/// Held so Dispose can release the icon resource. Only the most recent load is kept.
		/// </summary>
		protected Elravan.Common.Resources.IResource<Sprite> _unitIconLoader;

		public void SetEnvironment(ISharedLogic logic, IDataCenter dataCenter)
		{
			_logic = logic;
			_dataCenter = dataCenter;
		}

		protected void Init(int index = 0, int squadId = 0)
		{
			if (_logic == null || _dataCenter == null)
			{
				throw new NullReferenceException($"Logic or DataCenter is null. Set Environment before calling init.");
			}
			SquadId = squadId;
			Index = index;
			InitEmpty();
		}

		protected void InitEmpty()
		{
			_heroCard.gameObject.SetActive(false);
			_unitIcon.gameObject.SetActive(false);

			_addHeroButton.SetActive(true);
			_addUnitButton.SetActive(true);
		}

		protected void InitSquad(Squad squad)
		{
			bool hasHero = squad.heroId.HasValue;
			_heroCard.gameObject.SetActive(hasHero);
			_addHeroButton.SetActive(!hasHero);
			if (hasHero)
			{
				_heroCard.InitOwnedHero(_logic, _dataCenter, squad.heroId.Value);
			}
			
			// A null units entry and a count of zero both count as no units, which leaves the
			// add-unit button visible.
			bool hasUnits = squad.units != null && squad.units.count != 0;
			_unitIcon.gameObject.SetActive(hasUnits);
			_addUnitButton.SetActive(!hasUnits);
			if (hasUnits)
			{
				var defInfo = new UnitDefInfoProvider(squad.units.defId, 0, _logic);
				_unitIconLoader = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(defInfo.Icon);
				// The sprite is assigned when the resource delivers the asset, through this
				// callback.
				_unitIconLoader.GetAsset(sprite => _unitImage.sprite = sprite);
				_unitCountText.text = squad.units.count.ToString();
			}
		}

		public void DisableAdding()
		{
			_addHeroButton.gameObject.SetActive(false);
			_addUnitButton.gameObject.SetActive(false);

			// Turning interactable off on a CanvasGroup disables input for every selectable
			// beneath this object.
			var canvasGroup = gameObject.AddComponent<CanvasGroup>();
			canvasGroup.interactable = false;
		}

		public void HeroChangeClick()
		{
			if (HeroChangeClicked != null)
			{
				HeroChangeClicked(this);
			}
		}
		
		public void UnitChangeClick()
		{
			if (UnitChangeClicked != null)
			{
				UnitChangeClicked(this);
			}
		}

		public void Dispose()
		{
			HeroChangeClicked = null;
			UnitChangeClicked = null;
			if (_unitIconLoader != null)
			{
				_unitIconLoader.Dispose();
				_unitIconLoader = null;
			}
			// The object is detached before Destroy, which Unity defers to the end of the frame.
			// This stops the former parent from counting it as a child in the meantime.
			transform.SetParent(null);
			Destroy(gameObject);
		}
	}
}
