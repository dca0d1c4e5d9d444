/*
 * Supplies the user's own clan to the competition element: its logo, its place and its points,
 * from loaded group points when there are any, otherwise from the clan's own headhunting data.
 */
using Rambo.Clans;
using Rambo.Models;
using Rambo.Models.Headhunting;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public class HeadhuntingCompetitionUserElementViewModel : HeadhuntingCompetitionElementViewModel
	{
		public HeadhuntingCompetitionUserElementViewModel(IViewModelFactory factory) : base(factory)
		{

		}

		private string ClanId => Use<ISharedLogic>().Clan.id;

		public override int Points
		{
			get
			{
				// For example, with no group points loaded and clan headhunting points of 40, the
				// result is 40; without headhunting data it is 0.
				if (Use<IDataCenter>().HeadhuntingModel.GroupPoints.Count > 0)
				{
					return Use<IDataCenter>().HeadhuntingModel.GetPoints(ClanId);
				}
				var clanData = Use<ISharedLogic>().Clan;
				return clanData.HasHeadhunting() ? clanData.headhunting.points : 0;
			}
		}

		public override int Place => Use<IDataCenter>().HeadhuntingModel.GetPlace(ClanId);

		public override ClanLogoData CurrentClanLogoData => new ClanLogoData((ClanLogo)Use<ISharedLogic>().Clan.logo, Use<ISharedLogic>().Defs.clan);

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			Use<IDataCenter>().HeadhuntingModel.PointsChanged += OnPointsChanged;
			// Scrolls the model to the current points once at setup; later point changes go
			// through OnPointsChanged.
			Model.ScrollToPoints(Points);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			Use<IDataCenter>().HeadhuntingModel.PointsChanged -= OnPointsChanged;
		}
	}
}
