/*
 * Standard leaderboard row prefab: keeps the shared row bindings from the base and adds a time
 * text taken from the view model's formatted TimeText.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
	[Resource("Gui/NpcChain/TopItem")]
	public class NpcChainTopPointsElementView
		: NpcChainTopPointsElementViewBase<NpcChainTopPointsElementViewModel>
	{
		[SerializeField]
		private Text _timeValue;

		private string TimeText
		{
			get => _timeValue.text;
			set => _timeValue.text = value;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => TimeText, (NpcChainTopPointsElementViewModel vm) => vm.TimeText);
		}
	}
}
