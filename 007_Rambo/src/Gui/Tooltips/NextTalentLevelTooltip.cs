/*
 * Shows a tooltip with a title and a description. Each text is bound to a string from the view
 * model, and the Title and Description properties read and write the two serialized Text labels.
 */
using Elravan.Locale;
using Rambo.Extension;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tooltips
{
  [Resource("Gui/Tooltips/NextTalentLevelTooltip")]
  public class NextTalentLevelTooltip : TooltipContentBase<NextTalentLevelTooltipViewModel>
  {
    [SerializeField] private Text _title;
    [SerializeField] private Text _description;

    private string Title {
      get => _title.text;
      set => _title.text = value;
    }

    private string Description {
      get => _description.text;
      set => _description.text = value;
    }

    protected override void PrepareBindings()
    {
      // The base bindings are set up first, and these two are added after them.
      base.PrepareBindings();

      Bind<string>(() => Title, vm => vm.UpdateTalentTitle);
      Bind<string>(() => Description, vm => vm.UpdateTalentText);
    }
  }
}
