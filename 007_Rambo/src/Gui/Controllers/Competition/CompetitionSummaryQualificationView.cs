/*
 * Shows the qualification panel of a competition summary: a localized description, a score icon
 * and a progress bar. The bar's capacity is the minimum score and its value is the current score,
 * so a score of 40 against a minimum of 100 fills it partway. Bindings push view-model values into
 * the widgets, and the icon is disposed together with the view.
 */
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
    [Resource("Gui/Competition/SummaryQualification")]
    public class CompetitionSummaryQualificationView : GuiView<CompetitionSummaryQualificationViewModel>
    {
        [SerializeField]
        private Text _description;

        [SerializeField]
        private Icon _progressIcon;

        [SerializeField]
        private ProgressBar _progressBar;

        /// <summary>
        /// The getters of these bound properties return fixed placeholders, because the bindings
        /// only ever write into the widgets.
        /// </summary>
        private string Description
        {
            get => null;
            set => _description.text = value;
        }

        private string Icon { get => null; set => _progressIcon.Load(value); }

        private int Score
        {
            get => 0;
            set => _progressBar.SetValue(value, false);
        }

        private int MinScore
        {
            get => 0;
            set => _progressBar.SetCapacity(value);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Description, vm => vm.Description);
            Bind(() => Icon, vm => vm.Icon);

            Bind(() => Score, vm => vm.Score);
            Bind(() => MinScore, vm => vm.MinScore);
        }

        protected override void OnDispose()
        {
            _progressIcon.Dispose();

            base.OnDispose();
        }
    }
}
