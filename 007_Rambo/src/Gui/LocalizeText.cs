/*
 * Sets the sibling Text component, once in Awake, to the localized string for its key. Subclasses
 * reshape the text by overriding Localize.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    public class LocalizeText : MonoBehaviour
    {
        [SerializeField] protected string _localeKey;

        private void Awake()
        {
            Localize((string) _localeKey.Localize());
        }

        protected virtual void Localize(string text)
        {
            GetComponent<Text>().text = text;
        }
    }
}
