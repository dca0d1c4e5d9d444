using Elravan.Common;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;

namespace Rambo.Views.ClanBase
{
    /// <summary>
    /// Map view of the clan club (the laboratory of clan perks). Its menu differs while a perk
    /// grade is being researched (no upgrade, the research's speed-up), so the buttons and the
    /// time bar are refreshed when a research starts or ends.
    /// </summary>
    public class ClanClubView : MapItemView<ClanClubModel>
    {
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            _model.OnResearchStateChanged += OnResearchStateChanged;
        }

        protected override void OnDispose()
        {
            _model.OnResearchStateChanged -= OnResearchStateChanged;
            base.OnDispose();
        }

        private void OnResearchStateChanged()
        {
            InitMenuButtons();
            UpdateTimeProgressBar();
        }
    }
}
