/*
 * Indicator icon for one competition that shows a score icon bound from its view model and opens
 * the competition selector when clicked. The selector opens as a dialog and is told to select the
 * view model's CompetitionId. The Icon component is disposed together with the view.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Scenarios;
using Rambo.Services;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using System.Linq.Expressions;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource(@"Gui/Indicators/CompetitionIndicator")]
    public class CompetitionIndicatorView : BaseIndicatorView<CompetitionIndicatorViewModel>
    {
        [SerializeField]
        private Icon _scoreIcon;

        private string _scoreIconName;

        /// <summary>
        /// Each icon name arriving through the binding is loaded into the Icon component straight
        /// away.
        /// </summary>
        private string ScoreIcon
        {
            get { return _scoreIconName; }
            set
            {
                _scoreIconName = value;
                _scoreIcon.Load(value);
            }
        }

        protected override void ButtonClicked()
        {
            GuiManager.
                ShowDialog<Gui.Controllers.Competition.CompetitionSelector.CompetitionSelectorView>(true).
                SelectCompetition(ViewModel.CompetitionId);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => ScoreIcon, vm => vm.ScoreIcon);
        }

        protected override void OnDispose()
        {
            _scoreIcon.Dispose();
            base.OnDispose();
        }
    }
}
