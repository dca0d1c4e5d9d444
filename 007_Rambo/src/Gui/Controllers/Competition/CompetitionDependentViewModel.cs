/*
 * Base for view models tied to one competition. Init stores the id, runs the OnInit hook and then
 * raises every property change. Model is looked up by id on each access and is null before Init.
 */
using Rambo.Models;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Competition
{
	public class CompetitionDependentViewModel : ViewModelBase
	{
		private string _competitionId;

		public CompetitionDependentViewModel(IViewModelFactory factory)
			: base(factory)
		{
		}

		public override bool CanRefreshBindings
		{
			// Bindings refresh only once a competition model is resolvable.
			get { return Model != null; }
		}

		public void Init(string competitionId)
		{
			_competitionId = competitionId;
			OnInit(competitionId);
			AllPropertiesChanged();
		}

		protected virtual void OnInit(string competitionId)
		{
		}

		protected CompetitionModel Model
		{
			get
			{
				return _competitionId == null ? null : Use<IDataCenter>().CompetitionsModel[_competitionId];
			}
		}
	}
}
