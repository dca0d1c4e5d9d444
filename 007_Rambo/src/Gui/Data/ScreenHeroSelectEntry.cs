/*
 * Entry kinds for the hero selection screen, as nested subclasses of one empty abstract base.
 * Chests, boost consumables and hero parts each carry a definition id and a count. A hero carries
 * an integer id, and AddHero carries nothing. Code that uses them tells the kinds apart by type.
 */
namespace Rambo.Gui.Data
{
    public abstract class ScreenHeroSelectEntry
    {
        public class Chest : ScreenHeroSelectEntry
        {
            public string DefId;
            public int Count;

            public Chest(string defId, int count)
            {
                DefId = defId;
                Count = count;
            }
        }

        public class Hero : ScreenHeroSelectEntry
        {
            public int HeroId;

            public Hero(int heroId)
            {
                HeroId = heroId;
            }
        }

        public class HeroBoostConsumable : ScreenHeroSelectEntry
        {
            public string DefId;
            public int Count;

            public HeroBoostConsumable(string defId, int count)
            {
                DefId = defId;
                Count = count;
            }
        }

        public class HeroPart : ScreenHeroSelectEntry
        {
            public string DefId;
            public int Count;

            public HeroPart(string defId, int count)
            {
                DefId = defId;
                Count = count;
            }
        }

        /// <summary>
        /// Has no data; only its type matters.
        /// </summary>
        public class AddHero : ScreenHeroSelectEntry
        {
            public AddHero()
            {
            }
        }
    }
}
