/*
 * Leaderboard row prefab for nightmare events: keeps every binding of the shared row base and adds
 * a nightmare counter text filled from the view model.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
	[Resource("Gui/NpcChain/NightmareTopItem")]
	public class NightmareNpcChainTopPointsElementView
		: NpcChainTopPointsElementViewBase<NightmareNpcChainTopPointsElementViewModel>
	{
		[SerializeField]
		private Text _nightmareCounter;

		private string NightmareCounterText
		{
			get => _nightmareCounter.text;
			set => _nightmareCounter.text = value;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => NightmareCounterText, (NightmareNpcChainTopPointsElementViewModel vm) => vm.NightmareCounterText);
		}
	}
}
