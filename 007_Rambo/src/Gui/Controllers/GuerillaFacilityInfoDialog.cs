/*
 * Info dialog for a guerilla facility map item. After the base dialog fills its details, it writes
 * the attack, defense and buff counter values and moves the three counter panels to the end of
 * their parents' child order. Within a shared parent that order makes them render above the
 * earlier siblings, ending as attack, defense, buff.
 */
using System.Collections.Generic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/GuerillaFacilityInfoDialog")]
	public class GuerillaFacilityInfoDialog : InfoDialog
	{
		[SerializeField] private Text _attackValue;
		[SerializeField] private Text _defenseValue;
		[SerializeField] private Text _buffValue;
		[SerializeField] private RectTransform _attackCounter;
		[SerializeField] private RectTransform _defenseCounter;
		[SerializeField] private RectTransform _buffCounter;

		public override void Init(MapItemDef mapItemDef, int level, List<Data.ItemDetailsEntry> entries)
		{
			base.Init(mapItemDef, level, entries);
			// The helper takes defense before attack, which is the reverse of the field order.
			Rambo.Utils.Utils.SetupTransientMapItemsCounters(_defenseValue, _attackValue, _buffValue, _logic, _dataCenter);
			_attackCounter.gameObject.transform.SetAsLastSibling();
			_defenseCounter.gameObject.transform.SetAsLastSibling();
			_buffCounter.gameObject.transform.SetAsLastSibling();
		}
	}
}
