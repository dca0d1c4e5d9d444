using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans
{
	/// <summary>
	/// An indicator of a clan event (the chest, the headhunting): valid only while the player is in
	/// a clan, refreshed when the player's clan changes.
	/// </summary>
	public abstract class ClanEventStateIndicatorViewModelBase : EventStateIndicatorViewModel
	{
		protected ClanEventStateIndicatorViewModelBase(IViewModelFactory factory) : base(factory)
		{
		}

		protected ClanData Clan
		{
			get { return Use<ISharedLogic>().Clan; }
		}

		protected override bool IsValid
		{
			get { return Clan != null; }
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			Use<ISharedLogic>().ClanChanged += OnClanChanged;
		}

		private void OnClanChanged(ClanData clan)
		{
			AllPropertiesChanged();
		}

		protected override void OnDispose()
		{
			Use<ISharedLogic>().ClanChanged -= OnClanChanged;
			base.OnDispose();
		}
	}
}
