using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// The label of a clan member's ship on the clan war map: the member's name, their place in
    /// the war order and a badge (attacks left for the own clan, win points for the enemy).
    /// </summary>
    public class ClanShipInfoBubble : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _order;
        [SerializeField] private Text _badge;
        [SerializeField] private GameObject _ownBadge;
        [SerializeField] private GameObject _enemyBadge;

        private CanvasGroup _canvasGroup;

        public void Init(string playerName, int order, int badge, bool isEnemy)
        {
            _name.text = playerName;
            _order.text = order.ToString();
            _badge.text = badge.ToString();
            _ownBadge.SetActive(!isEnemy);
            _enemyBadge.SetActive(isEnemy);
        }

        public void SetOpacity(float opacity)
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.EnsureComponent<CanvasGroup>();
            }

            _canvasGroup.alpha = opacity;
        }
    }
}
