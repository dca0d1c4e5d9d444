using Elravan.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view of the builders' base. Its menu (the layouts button among others) depends on the
    /// headquarters level, so the menu buttons are rebuilt when that level changes.
    /// </summary>
    public class BuildersBaseView : MapItemView<BuildersBaseModel>
    {
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            _model.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
        }

        protected override void OnDispose()
        {
            _model.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;
            base.OnDispose();
        }

        private void OnHeadquartersLevelChanged(int level)
        {
            InitMenuButtons();
        }
    }
}
