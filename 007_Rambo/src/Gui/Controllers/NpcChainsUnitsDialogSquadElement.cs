/*
 * Squad slot element for the NPC chain dialog. It sets up the base slot, fills it from squad data
 * when some is given, and titles it with a one-based squad number.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class NpcChainsUnitsDialogSquadElement : UnitsDialogSquadElementBase
    {
        private const string RtlPattern = "{1} {0}";
        private const string LtrPattern = "{0} {1}";
        
        public void Init(int squadId, lanvetor.rambo.gameData.Squad squad, int index)
        {
            Init(index, squadId);
            if(squad != null)
                InitSquad(squad);
            // index is zero-based, so index 0 is shown as squad 1. For right-to-left locales the
            // chooser returns the pattern that puts the number before the localized word.
            _title.text = string.Format(Locales.RtlPatternChooser.GetPattern(RtlPattern, LtrPattern), "squad".Localize(), index + 1);
        }
        
        public UnityEngine.UI.Button GetHeroButton()
        {
            return _addHeroButton.GetComponent<UnityEngine.UI.Button>();
        }
        
        public UnityEngine.UI.Button GetUnitsButton()
        {
            return _addUnitButton.GetComponent<UnityEngine.UI.Button>();
        }
        
    }
}
