/// <summary>
/// Groups twelve string constants, eleven of them button names, whose values mostly repeat their
/// identifiers; as const fields, the values are copied into each calling assembly at compile time.
/// </summary>
public class NarcosDefines
{
    public const string MarketButton = "MarketButton";
    public const string Button_Accept = "Button_Accept";
    public const string Button_Cancel = "Button_Cancel";
    public const string Button_SpeedUp = "Button_SpeedUp";
    public const string Continue = "Continue";
    public const string Button_BuyUnits = "Button_BuyUnits";
    public const string AddButton = "AddButton";
    public const string StrengthenButton = "StrengthenButton";
    public const string MapButton = "MapButton";
    public const string HomeButton = "HomeButton";
    public const string TasksButton = "TasksButton";
    /// <summary>
    /// The identifier is GotoButto, but the value it holds is GotoButton.
    /// </summary>
    public const string GotoButto = "GotoButton";
}
