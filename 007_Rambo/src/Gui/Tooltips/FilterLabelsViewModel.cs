/*
 * Builds one entry per hero label definition and marks as active the one that matches the hero's
 * current label. SetLabel sends the change as a command.
 */
using System.Linq;
using Rambo.SharedLogic;

namespace Rambo.Gui.Tooltips
{
    class FilterLabelsViewModel : ViewModelBase
    {
        int _heroId;
        public FilterLabelEntryData[] Labels { get; private set; }

        public FilterLabelsViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public void Init(int heroId)
        {
            _heroId = heroId;
            var activeId = Logic.Data.self.heroes[_heroId].label;
            // Labels is a snapshot taken at Init and is not rebuilt after SetLabel.
            Labels = Logic.Defs.heroLabels
                .Select(p => new FilterLabelEntryData(p.Key, p.Value.icon, p.Value.weight, p.Key == activeId))
                .ToArray();
        }

        public void SetLabel(string labelId)
        {
            // Only the command is issued; Labels and the active flag stay as they were built.
            Logic.Commands.SetHeroLabel(_heroId, labelId);
        }
    }

    /// <summary>
    /// Immutable data for one label entry: its id, image id, weight and whether it is the hero's
    /// current label.
    /// </summary>
    class FilterLabelEntryData
    {
        public readonly string Id;
        public readonly string ImageId;
        public readonly int Weight;
        public readonly bool Active;


        public FilterLabelEntryData(string id, string imageId, int weight, bool active)
        {
            Id = id;
            ImageId = imageId;
            Weight = weight;
            Active = active;
        }
    }
}
