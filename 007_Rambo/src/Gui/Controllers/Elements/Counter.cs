/*
 * Shows an integer in a text label and disables its child graphics while the value is below the
 * minimum or a shared static hide flag is set; Update reapplies the stored value whenever that
 * flag changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class Counter : MonoBehaviour
    {
        public static bool HideAllCounters = false;

        [SerializeField]
        protected int _minValue;
        [SerializeField]
        protected Text _couterText;

        protected int _value = 0;
        protected bool _isHidden = false;

        public virtual void SetValue(int value)
        {   
            _value = value;

            gameObject.SetActive(true);

            var graphics = gameObject.GetComponentsInChildren<Graphic>();
            
            foreach (var item in graphics)
            {
                // Example: with _minValue 3, SetValue(2) keeps the object active and updates the
                // text, but disables every graphic under it.
                item.enabled = !_isHidden && !(value < _minValue);
            }

            _couterText.text = value.ToString();
        }

        private void Update()
        {
            if (HideAllCounters != _isHidden)
            {
                _isHidden = HideAllCounters;
                SetValue(_value);
            }
        }

        void OnEnable()
        {
            SetValue(_value);
        }
    }
}
