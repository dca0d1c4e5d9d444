/*
 * Holds a level and a skill id for the tooltip. Both strings are built from the values set by
 * Init, which then signals that every property changed.
 */
using Elravan.Locale;
using Rambo.Extension;

public class NextTalentLevelTooltipViewModel : ViewModelBase
{
  private int _nextLevel;
  private string _skillId;

  public NextTalentLevelTooltipViewModel(IViewModelFactory factory) : base(factory) { }

  public void Init(int nextLevel, string skillId)
  {
    _nextLevel = nextLevel;
    _skillId = skillId;
    AllPropertiesChanged();
  }

  public string UpdateTalentText => _skillId.GetSkillDescription(_nextLevel, true, Logic, false, null);
  /// <summary>
  /// Inserts the stored level plus one, so a stored 2 shows as 3.
  /// </summary>
  public string UpdateTalentTitle => string.Format("update_talent_to_level".Localize(), _nextLevel + 1);
}
