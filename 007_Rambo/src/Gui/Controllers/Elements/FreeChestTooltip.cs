/*
 * Shows a tooltip panel that stays invisible until the end of the frame and is then placed next to
 * a target element. Init resets the repositioner to the tail and destroys any items left from an
 * earlier fill. A helper turns the hero rewards of a chest's definition into a localized
 * fusion-level range label.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class FreeChestTooltip : MonoBehaviour
	{
		[SerializeField] private RectTransform _tail;
		[SerializeField] private Transform _root;
		[SerializeField] private GameObject _topText;
		[SerializeField] private GameObject _uniqueRewardPrefab;
		[SerializeField] private GameObject _button;
		[SerializeField] private CanvasGroup _canvasGroup;
		readonly List<GameObject> _items = new List<GameObject>();
		readonly TooltipRepositioner _repositioner = new TooltipRepositioner();

		public void Show(Transform tailTarget)
		{
			gameObject.SetActive(true);
			// Zero alpha hides the tooltip until the layout is built, so it never shows at a stale
			// position.
			_canvasGroup.alpha = 0;
			// The cast gives null when the target has no RectTransform.
			StartCoroutine(Reposition(tailTarget as RectTransform));
		}

		IEnumerator Reposition(RectTransform tailTarget)
		{
			// Waiting for the end of the frame lets the layout finish before the tooltip is
			// measured and moved.
			yield return new WaitForEndOfFrame();
			_repositioner.Reposition(transform.GetChild(0), tailTarget);
			_canvasGroup.alpha = 1;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		string GetChestFusionCountersRange(ISharedLogic logic, string chestId)
		{
			var set = new HashSet<int>();
			foreach (var rewardCategories in logic.Defs.chests[chestId].rewardCategories.Values)
			{
				foreach (var reward in rewardCategories)
				{
					if (reward.reward.hero != null)
						set.Add(reward.reward.hero.boost == null ||
						        !reward.reward.hero.boost.fusionCounter.HasValue
							? 1
							: reward.reward.hero.boost.fusionCounter.Value + 1);
				}
			}

			// Min and Max throw on an empty set, which happens if the chest has no hero rewards.
			var min = set.Min();
			var max = set.Max();
			// A set of {2} gives "2", and {1, 3} gives the localized range built from 1 and 3.
			return min == max
				? min.ToString()
				: "chest_fusion_range_format".Localize(min, max);
		}

		public void Init(ISharedLogic logic, Transform dockTo)
		{
			_repositioner.Init(_tail);

			foreach (var item in _items)
			{
				Destroy(item);
			}

			_items.Clear();

			_topText.SetActive(true);
		}
	}
}
