/*
 * Maps three abstract flags supplied by subclasses to an icon name and a shine flag. An invalid
 * state gives no icon, an available reward outranks an active event, and shine shows whenever
 * either holds.
 */
using Elravan.Gui;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Clans
{
	public abstract class EventStateIndicatorViewModel : ViewModelBase
	{
		private static class Icon
		{
			public const string Active               = "active";
			public const string RewardAvailable      = "reward_available";
		}

		#region construction and destruction
		protected EventStateIndicatorViewModel ( IViewModelFactory factory ) : base(factory)
		{
		}
		#endregion

		#region MVVM Bindings
		public string IconName
		{
			get
			{
				if(!IsValid)
				return null;

				if( IsRewardAvailable )
					return Icon.RewardAvailable;

				// Example: valid, no reward and an inactive event gives null, which makes
				// EventStateIndicatorView hide itself.
				return IsEventActive ? Icon.Active : null;
			}
		}

		public bool ShowShine
		{
			get
			{
				return IsEventActive || IsRewardAvailable;
			}
		}
		#endregion

		protected abstract bool IsValid { get; }
		protected abstract bool IsRewardAvailable { get; }
		protected abstract bool IsEventActive { get; }
	}
}
