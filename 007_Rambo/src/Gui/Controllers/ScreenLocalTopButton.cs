using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The tournament button of the base screen: the player's place in the tournament top and how
    /// far it moved since the top was last opened.
    /// </summary>
    public class ScreenLocalTopButton : MonoBehaviour
    {
        [SerializeField] private Text _position;
        [SerializeField] private GameObject _up;
        [SerializeField] private GameObject _down;
        [SerializeField] private Text _change;

        /// <summary>
        /// The zero-based place shown, or -1 without one.
        /// </summary>
        public int Position { get; private set; } = -1;

        /// <summary>
        /// The place is shown one-based; a positive change is a move up.
        /// </summary>
        public void SetPosition(int position, int change)
        {
            Position = position;
            _position.gameObject.SetActive(true);
            _position.text = (position + 1).ToString();
            SetChange(change);
        }

        public void SetNoPosition()
        {
            Position = -1;
            _position.gameObject.SetActive(false);
            SetChange(0);
        }

        public void ClearPositionChange()
        {
            SetChange(0);
        }

        private void SetChange(int change)
        {
            _up.SetActive(change > 0);
            _down.SetActive(change < 0);
            _change.gameObject.SetActive(change != 0);
            _change.text = Mathf.Abs(change).ToString();
        }
    }
}
