/*
 * Supplies the qualification panel with a localized description and with the competition model's
 * score icon, current score and minimum score. It subscribes to score-change messages once its
 * container is set and releases them on dispose. A Score change is raised only for messages about
 * its own competition.
 */
using Elravan.Locale;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.Competition
{
    public class CompetitionSummaryQualificationViewModel : CompetitionDependentViewModel
    {
        public CompetitionSummaryQualificationViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public string Description => "competition_summary_qualification_description".Localize();
        public string Icon => Model.ScoreIcon;

        public int Score => Model.Score;
        public int MinScore => Model.MinScore;

        #region Messages
        /// <summary>
        /// Messages for other competitions are ignored, and only Score is re-raised, so the minimum
        /// score is not refreshed by this message.
        /// </summary>
        private void OnScoreChanged(CompetitionScoreChanged eventParameters)
        {
            if (Model.Id != eventParameters.CompetitionId)
                return;

            PropertyChanged(() => Score);
        }

        #endregion 

        #region VM Behaviour

        protected override void OnDispose()
        {
            base.OnDispose();
            Use<IEventDispatcher>().Release(this);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            var dispatcher = Use<IEventDispatcher>();
            dispatcher.Subscribe<CompetitionScoreChanged>(this, OnScoreChanged);
        }
        #endregion
    }
}
