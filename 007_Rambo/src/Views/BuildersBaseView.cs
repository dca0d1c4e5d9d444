using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view of the builders' base. Its menu (the layouts button among others) depends on the
    /// headquarters level, so the menu buttons are rebuilt when that level changes.
    /// </summary>
    public class BuildersBaseView : MapItemView<BuildersBaseModel>
    {
        public override void Init(IMapItemModel model, Elravan.Common.ITickScheduler tickScheduler, Services.ModelServices.IDataCenter dataCenter, Services.ViewServices.IGuiManager guiManager, bool swappable)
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
