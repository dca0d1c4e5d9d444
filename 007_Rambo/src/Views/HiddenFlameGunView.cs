/*
 * Defense map item view for HiddenFlameGunModel, adding nothing to its base class.
 */
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;

namespace Rambo.Views
{
    public class HiddenFlameGunView : DefenseMapItemView<HiddenFlameGunModel>
    {
        
    }
}
