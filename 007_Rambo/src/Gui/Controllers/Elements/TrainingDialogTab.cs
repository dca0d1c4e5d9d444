using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A tab of the training dialog, one per training ground. A tab past the owned grounds is
    /// appendable (a tap offers to buy one more ground) while the map limit allows it, and locked
    /// beyond the limit; each state shows its own marker.
    /// </summary>
    public class TrainingDialogTab : DialogTab
    {
        [SerializeField] private GameObject _appendableState;
        [SerializeField] private GameObject _lockedState;

        private bool _appendable;
        private bool _locked;

        public bool Appendable
        {
            get { return _appendable; }
            set
            {
                _appendable = value;
                if (_appendableState != null)
                    _appendableState.SetActive(value);
            }
        }

        public bool Locked
        {
            get { return _locked; }
            set
            {
                _locked = value;
                if (_lockedState != null)
                    _lockedState.SetActive(value);
            }
        }
    }
}
