using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A row of texts filled from a list of values in order (a stat now and after the upgrade);
    /// texts past the values are hidden, with whatever separates them (the arrow before the
    /// next value).
    /// </summary>
    public class TextValuesAssigner : MonoBehaviour
    {
        [SerializeField] private Text[] _texts = new Text[0];
        [SerializeField] private GameObject[] _separators = new GameObject[0];

        public void SetValues(params string[] values)
        {
            for (var i = 0; i < _texts.Length; i++)
            {
                var shown = values != null && i < values.Length;
                _texts[i].gameObject.SetActive(shown);
                _texts[i].text = shown ? values[i] : null;
            }

            // The separator i stands before text i + 1.
            for (var i = 0; i < _separators.Length; i++)
            {
                _separators[i].SetActive(values != null && i + 1 < values.Length);
            }
        }
    }
}
