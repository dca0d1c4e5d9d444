/*
 * Popup that shows a milestone chest's reward tooltip. It closes on its close button, on a chest
 * or clan data change reported by the view model, or when the bound NeedClose becomes true.
 */
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
	[Resource("Gui/ClanHeadhunting/MilestoneInfoView")]
	public class MilestoneInfoView : GuiView<MilestoneInfoViewModel>
	{
		[SerializeField]
		private MilestoneRewardTooltip _tooltip;

		[SerializeField]
		private Button _close;

		public MilestoneInfoView()
		{
		}

		protected override void PrepareBindings()
		{
			Bind(() => NeedClose, vm => vm.NeedClose);
			base.PrepareBindings();
		}

		public bool NeedClose
		{
			get => default(bool);
			set
			{
				if (value)
				{
					Close();
				}
			}
		}

		public override void OnCreate()
		{
			base.OnCreate();
			ViewModel.SetDataChangedCallback(() => Close());
			var tooltipParamerters = ViewModel.TooltipParams;
			// The tooltip is initialised once from the parameters read here, so ChestIndex must be
			// set before OnCreate.
			_tooltip.Init(tooltipParamerters.Logic, tooltipParamerters.ChestId, tooltipParamerters.DataCenter, Use<IGuiManager>());
			_close.onClick.AddListener(() => Close());
		}
	}
}
