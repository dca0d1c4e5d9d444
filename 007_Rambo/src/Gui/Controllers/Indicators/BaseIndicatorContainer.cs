/*
 * Holds the indicator container's base behaviour: a view model that exposes the auto-swap delay in
 * seconds, and a view that is active only while it has active indicators and none of the hero
 * select, market or contracts screens is open. The view follows the GUI stack through a GuiManager
 * event from container set until dispose.
 */
using System.Collections.Generic;

namespace Rambo.Gui.Controllers.Indicators
{
    public class IndicatorContainerViewModel : ViewModelBase
    {
        public IndicatorContainerViewModel(IViewModelFactory factory)
		    : base(factory)
        {
        }

        public double AutoSwapDelay
        {
            // Converts the milliseconds setting to seconds, so 2500 becomes 2.5; dividing by
            // 1000.0 keeps the fraction.
            get { return DataCenter.Defs.commonVariables.milliSecondsBeetwenIndicatorsAutoSwap / 1000.0; }
        }
    }

    public abstract class BaseIndicatorContainer : GuiView<IndicatorContainerViewModel>
    {
        public abstract void AddIndicator(IIndicatorView indicator);
        public abstract void RemoveIndicator(IIndicatorView indicator);
        public abstract bool HasActiveIndicators();
        public abstract int ActiveIndicatorsCount { get; }
        public abstract IEnumerable<IIndicatorView> GetIndicators(System.Predicate<IIndicatorView> predicate);

        public override void OnContainerSet()
		{
			base.OnContainerSet();
			GuiManager.OnGuiStackChanged += OnGuiStackChanged;
		}

		protected virtual void UpdateContainerView()
		{
            bool isGuiScreenShow = (GuiManager.TryGet<Heroes.Select.ScreenHeroSelect>() == null) &&
                (GuiManager.TryGet<ScreenMarket>() == null) &&
                (GuiManager.TryGet<ScreenContracts>() == null);

			// Hidden whenever one of the three screens is open or there are no active indicators,
			// even if the other condition holds.
			gameObject.SetActive(isGuiScreenShow && HasActiveIndicators());
		}

		/// <summary>
		/// To listen GuiScreen show/hide changes
		/// </summary>
		private void OnGuiStackChanged(IGuiView view, bool added)
		{
			if ((view is ScreenMarket) || (view is ScreenContracts) || (view is Heroes.Select.ScreenHeroSelect))
			{
				UpdateContainerView();
			}
		}

		protected override void OnDispose()
		{
			// Removes the handler added in OnContainerSet so GuiManager stops calling this
			// disposed view.
			GuiManager.OnGuiStackChanged -= OnGuiStackChanged;
			base.OnDispose();
		}
    }
}
