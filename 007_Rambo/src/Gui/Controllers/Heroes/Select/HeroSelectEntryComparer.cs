using Rambo.Gui.Data.Heroes;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    /// <summary>
    /// The order of the hero select list: heroes before the other entries, by HeroDataComparer; a
    /// screen's own comparer can be put in front of it.
    /// </summary>
    public class HeroSelectEntryComparer : MetaComparer<ScreenHeroSelectData>
    {
        public HeroSelectEntryComparer()
        {
            AddChildComparer(new HeroDataComparer());
        }
    }
}
