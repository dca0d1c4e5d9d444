/*
 * Holds a score as "count/max" text plus a medal sprite name, both set through Init.
 */
using Elravan.Locale;
using Rambo;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DuelOpponentScoreViewModel : ViewModelBase
    {
        private const string Format = "{0}/{1}";

        public DuelOpponentScoreViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public void Init(int count, int maxCount, string medalSprite)
        {
            // For example, count 2 and maxCount 5 give the text "2/5".
            ChangeProperty(() => Text, string.Format(Format, count, maxCount).AsLocalized());
            ChangeProperty(() => MedalSprite, medalSprite);
        }

        public LocalizedString Text { get; private set; }

        public string MedalSprite { get; private set; }
    }
}
