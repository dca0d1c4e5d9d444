using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// One entry of a dropdown list, with its label; an item type shows its own selected look.
    /// </summary>
    public class DropdownListItem : MonoBehaviour
    {
        [SerializeField]
        protected Text _text;

        public virtual void Select(bool selected)
        {
        }
    }
}
