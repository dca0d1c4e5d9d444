/*
 * Data rows for sacrifice lists. A shared base holds the button id, the selection flag and the
 * acceptor id. Subclasses describe an owned hero, a hero definition with its fusion counter, or a
 * consumable.
 */
namespace Rambo.Gui.Controllers.Heroes {
    public abstract class SacrificeEntry {
        public string ButtonId;
        /// <summary>
        /// HeroBoostDialogContent.GetSelectedSacrifices collects only entries with this flag set.
        /// </summary>
        public bool Selected;
        public int AcceptorId;
    }

    public class SacrificeEntryHero : SacrificeEntry {
        public int HeroId;
        public bool ShowFuseData;
    }

    public class SacrificeEntryHeroDef : SacrificeEntry {
        public string DefId;
        public int FusionCounter;
        public bool sureDisabled;
    }

    public class SacrificeEntryConsmable : SacrificeEntry {
        public string ConsumableId;
    }
}
