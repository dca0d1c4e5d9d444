/*
 * Defense map item view bound to AcidGunModel, adding nothing of its own.
 */
using Rambo.Models;

namespace Rambo.Views
{
    public class AcidGunView : DefenseMapItemView<AcidGunModel>
    {
    }
}
