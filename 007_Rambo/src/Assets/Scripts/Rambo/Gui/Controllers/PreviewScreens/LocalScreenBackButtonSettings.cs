/*
 * Holds the inspector-configured back-button entries and returns the first entry whose type
 * matches. When several entries share a type, the earliest wins. When none matches it throws, so a
 * misconfigured prefab fails at Init.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens
{
    public class LocalScreenBackButtonSettings : MonoBehaviour
    {
        [SerializeField]
        private LocalScreenBackButtonSetting[] _settings;

        public LocalScreenBackButtonSetting GetSettings(BackButtonType type)
        {
            var result = _settings.FirstOrDefault(s => s.type == type);
            if (result == null)
            {
                throw new System.Exception("BackButtonSettings not configured properly. Cant find settings for type = " + type);
            }
            return result;
        }
    }
}
