using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The advice panel's tooltip: the current advice in full (its text names the map item to
    /// build or upgrade), or the default advice when there is none. It opens at the panel's anchor
    /// when the panel is toggled on.
    /// </summary>
    public class AdviceTooltip : MonoBehaviour
    {
        [SerializeField] private Text _text;

        private ISharedLogic _logic;
        private RectTransform _anchor;

        public void Init(IDataCenter dataCenter, IGuiManager guiManager, ISharedLogic logic, RectTransform anchor)
        {
            _logic = logic;
            _anchor = anchor;
            gameObject.SetActive(false);
        }

        public void SetAdviceData(AdviceData adviceData, string itemName)
        {
            _text.text = adviceData == null
                ? "advice_default".Localize()
                : _logic.Defs.advices[adviceData.id].desc.Localize(itemName);
        }

        public void Show()
        {
            if (_anchor != null)
            {
                transform.position = _anchor.position;
            }

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
