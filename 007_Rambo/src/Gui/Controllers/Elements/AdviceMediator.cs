/*
 * Keeps an advice line and its tooltip in step with the shared game logic. Init subscribes to
 * command execution and map changes, and each event re-evaluates the stored current advice. On the
 * primary owned map, a missing or no-longer-valid advice is replaced by a freshly chosen one.
 * Elsewhere, an advice survives only if its condition holds and needs no primary map, otherwise
 * the default is shown. A changed choice is written back through logic commands, then rendered
 * into the text and passed to the tooltip.
 */
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class AdviceMediator : MonoBehaviour
	{
		[SerializeField]
		Text _adviceText = null;

		[SerializeField]
		AdviceTooltip _adviceTooltip = null;

		[SerializeField]
		RectTransform _tooltipAnchor = null;

		[SerializeField]
		Material _highlightMaterial = null;

		[SerializeField]
		Image _highlightImg = null;

		/// <summary>
		/// Also acts as the initialised flag: Init returns early once it is set, so handlers are
		/// subscribed only once.
		/// </summary>
		private Rambo.SharedLogic.ISharedLogic _logic = null;

		/// <summary>
		/// Advice currently displayed, with null meaning the default text; ReplaceClick compares
		/// against it.
		/// </summary>
		private AdviceData _adviceData = null;

		public void Init(Services.ModelServices.IDataCenter dataCenter, Rambo.SharedLogic.ISharedLogic logic, IGuiManager guiManager)
		{
			if (_logic != null) return;

			_logic = logic;

			_logic.CommandExecuted += UpdateAdvice;
			_logic.Data.mapChanged += OnMapChanged;

			_adviceTooltip.Init(dataCenter, guiManager, logic, _tooltipAnchor);

			UpdateAdvice();
		}

		private void OnMapChanged(MapData a)
		{
			UpdateAdvice();
		}

		public void Higlight(bool on)
		{
			if(on)
			{
				_highlightImg.material = _highlightMaterial;
			}
			else
			{
				_highlightImg.material = null;
			}
		}

		private void OnDestroy()
		{
			// Unsubscribes only if Init ran, mirroring the subscriptions made there.
			if (_logic != null)
			{
				_logic.CommandExecuted -= UpdateAdvice;
				_logic.Data.mapChanged -= OnMapChanged;
			}
		}

		private void UpdateAdvice()
		{
			var currentAdvice = _logic.Data.self.currentAdvice;
			var isPrimaryOwnedMap = _logic.Queries.IsPrimaryOwnedMap();

			// check if advice outdated
			if (currentAdvice == null && isPrimaryOwnedMap)
			{
				currentAdvice = ChooseNewAdvice(null);
			}
			else if (currentAdvice != null && isPrimaryOwnedMap)
			{
				// if advice conditions not in effect
				if(!_logic.Queries.CheckAdviceCondition(currentAdvice.id, currentAdvice.data))
				{
					// we can choose new from owned map
					currentAdvice = ChooseNewAdvice(currentAdvice);
				}
			}
			else if(currentAdvice != null && !_logic.Queries.AdviceConditionRequiresPrimaryMap(currentAdvice.id) && _logic.Queries.CheckAdviceCondition(currentAdvice.id, currentAdvice.data))
			{
				// stay with current advice untill it's outdated
			}
			else
			{
				// in all other cases, revert to default
				currentAdvice = null;
			}

			// actual changes
			SetAdviceData(currentAdvice);
		}

		private AdviceData ChooseNewAdvice(AdviceData currentAdvice)
		{
			// The query's choice is persisted only when it differs in id or data from
			// currentAdvice, so no command is issued when nothing changes.
			var newAdvice = _logic.Queries.ChooseAdvice();

			if(AdviceDataDiffer(currentAdvice, newAdvice))
			{
				if(newAdvice == null)
				{
					_logic.Commands.ClearCurrentAdviceId(null);
				}
				else
				{
					_logic.Commands.SetCurrentAdviceId(newAdvice.id, newAdvice.data, null);
				}
				return newAdvice;
			}

			return currentAdvice;
		}

		private void SetAdviceData(AdviceData adviceData)
		{
			_adviceData = adviceData;

			var tooltipLocString = "";
			string itemNameData = null;
			if (_adviceData == null)
			{
				tooltipLocString = "advice_default".Localize();
			}
			else
			{
				var adviceDef = _logic.Defs.advices[_adviceData.id];
				if(adviceDef.condition.buildMapItem.HasValue)
				{
					// For build advice, the data string is the map item definition id itself.
					var mapItemDefId = _adviceData.data;
					itemNameData = _logic.Defs.mapItems[mapItemDefId].name.Localize();
				}
				else if(adviceDef.condition.upgradeMapItem.HasValue)
				{
					// For upgrade advice, the data holds colon-separated fields with the map item
					// id first, e.g. "house:3" yields "house".
					var data = _adviceData.data.Split(':');
					var mapItemDefId = data[0];
					itemNameData = _logic.Defs.mapItems[mapItemDefId].name.Localize();
				}
				// The item name, or null when neither condition applies, fills the description's
				// placeholder.
				tooltipLocString = adviceDef.desc.Localize(itemNameData);
			}

			_adviceText.text = tooltipLocString;
			_adviceTooltip.SetAdviceData(adviceData, itemNameData);
		}

		private bool AdviceDataDiffer(AdviceData a, AdviceData b)
		{
			// Reference equality covers both values being null as well as both being the same
			// instance.
			if (a == b)
			{
				return false;
			}
			else if (a == null || b == null)
			{
				return true;
			}
			else
			{
				// Compares by content, so separate instances with equal id and data count as the
				// same advice.
				if (a.id != b.id || a.data != b.data)
				{
					return true;
				}
			}
			return false;
		}

		public void ToggleHandler(bool on)
		{
			if (on)
			{
				_adviceTooltip.Show();
				// Opening the tooltip also clears the highlight.
				Higlight(false);
			}
			else
			{
				_adviceTooltip.Hide();
			}
		}

		public void ReplaceClick()
		{
			// The replacement comes only from the query, so the same advice may be returned and
			// stay shown.
			var replaceAdviceData = ChooseNewAdvice(_adviceData);
			SetAdviceData(replaceAdviceData);
		}
	}
}
