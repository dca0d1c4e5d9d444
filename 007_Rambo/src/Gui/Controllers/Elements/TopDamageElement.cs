/*
 * Fills one row of a damage list: it shows the name tinted with the enemy or friend colour chosen
 * by isEnemy, and the value formatted by Formatter.SplitNumber.
 */
using Rambo.Utils;
using UnityEngine.UI;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class TopDamageElement : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _value;
        [SerializeField] private Color _friendColor;
        [SerializeField] private Color _enemyColor;

        public void Init(string name, int value, bool isEnemy)
        {
            _name.text = name;
            _name.color = isEnemy ? _enemyColor : _friendColor;
            _value.text = Formatter.SplitNumber(value);
        }
    }
}
