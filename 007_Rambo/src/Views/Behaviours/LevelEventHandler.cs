using Rambo.Battle;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Takes the taps on a level's ground and hands their screen position to the one listener set,
    /// such as the battle tool.
    /// </summary>
    public class LevelEventHandler : MonoBehaviour
    {
        private IClickEventListener _listener;

        public void SetListener(IClickEventListener listener)
        {
            _listener = listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_listener != null && enabled)
                _listener.OnClick(eventData.position);
        }
    }
}
