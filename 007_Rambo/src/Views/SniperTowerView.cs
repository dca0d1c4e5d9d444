/*
 * Defense map view for sniper tower models, adding no behaviour.
 */
using Rambo.Models;
using Rambo.Services.ViewServices;

namespace Rambo.Views
{
	public class SniperTowerView : DefenseMapItemView<SniperTowerModel>
	{
		public SniperTowerView() {}
	}
}
