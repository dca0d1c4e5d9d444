/*
 * Turns a tutorial step's string parameters into typed button settings, where each known key
 * overrides its field's default. Enums are parsed ignoring case, booleans with bool.Parse and the
 * scale in the invariant culture. A malformed value throws from its Parse call instead of falling
 * back, and unknown keys are ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The optional settings a tutorial step gives for the buttons it targets, read from the
    /// step's additional parameters; a missing key keeps its default.
    /// </summary>
    public class AdditionalParams
    {
        public TutorialButtonNameMatching buttonMatching = TutorialButtonNameMatching.Exact;
        public TutorialButtonOrderPriority buttonPriority = TutorialButtonOrderPriority.LastAdded;
        public bool inScene;
        public float scale = 1f;
        public bool consumable;

        public AdditionalParams()
        {
        }

        public AdditionalParams(Dictionary<string, string> parameters)
        {
            // A null dictionary leaves every default, the same as the parameterless constructor.
            if (parameters == null)
                return;

            string value;
            if (parameters.TryGetValue("buttonMatching", out value))
                buttonMatching = (TutorialButtonNameMatching) Enum.Parse(typeof(TutorialButtonNameMatching), value, true);
            if (parameters.TryGetValue("buttonPriority", out value))
                buttonPriority = (TutorialButtonOrderPriority) Enum.Parse(typeof(TutorialButtonOrderPriority), value, true);
            if (parameters.TryGetValue("inScene", out value))
                inScene = bool.Parse(value);
            if (parameters.TryGetValue("scale", out value))
                scale = float.Parse(value, CultureInfo.InvariantCulture);
            if (parameters.TryGetValue("consumable", out value))
                consumable = bool.Parse(value);
        }
    }
}
