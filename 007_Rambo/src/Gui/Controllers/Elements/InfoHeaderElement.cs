/*
 * Sets the text of a single header label from the string given to Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class InfoHeaderElement : MonoBehaviour
    {
        [SerializeField] private Text _label;

        public void Init(string label)
        {
            _label.text = label;
        }
    }
}
