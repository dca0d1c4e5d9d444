/*
 * Sets up a back button whose sprite, label and click action come from a settings prefab, chosen
 * by a BackButtonType. GetFromGameState picks the type from the current game state. Init creates
 * the settings object once as a child and looks up the entry for the type. It then rewires onClick
 * so that a click reaches OnClick, which calls that entry's OnClicked. OnClicked sends
 * GameStateManager home, to the global map, to our carrier or to the clan map. OnClick does
 * nothing until Init has run.
 */
using Rambo;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens
{
    public class LocalScreenBackButton : SpecialButton
    {
        [SerializeField]
        public Text label;

        private const string _settingsPrefabName = "Gui/BackButtonSettings";

        private LocalScreenBackButtonSettings _settings;

        private System.Action _clickHandler;

        public static BackButtonType GetFromGameState()
        {
            // Home is the fallback when the state is neither our carrier nor the clan global map,
            // so GlobalMap is never returned here.
            var type = BackButtonType.Home;
            if (GameStateTools.IsOurCarrier(GameStateManager.GameState))
            {
                type = BackButtonType.Carrier;
            }
            else if (GameStateTools.IsClanGlobalMap(GameStateManager.GameState))
            {
                type = BackButtonType.ClanWar;
            }
            return type;
        }


        public void Init(BackButtonType type)
        {
            // The settings prefab is instantiated only on the first Init and reused afterwards, so
            // calling Init again with another type adds no second copy.
            if (_settings == null)
            {
                _settings = Elravan.Resources.ResourceStorage.Instance.Get<GameObject>(_settingsPrefabName).Asset
                    .InstantiateInParent<LocalScreenBackButtonSettings>(gameObject, false);
            }

            var setting = _settings.GetSettings(type);

            (targetGraphic as Image).sprite = setting.sprite;
            label.text = Elravan.Locale.Locale.TryGet(setting.localeKey);
            _clickHandler = setting.OnClicked;

            // A new event replaces onClick, so listeners from earlier Init calls or from the
            // inspector don't fire as well.
            onClick = new Button.ButtonClickedEvent();
            onClick.AddListener(OnClick);
        }

        public void OnClick()
        {
            // Before Init has set a handler, a click is ignored.
            if (_clickHandler != null)
            {
                _clickHandler();
            }
        }
    }

    [System.Serializable]
    public class LocalScreenBackButtonSetting
    {
        [SerializeField]
        public BackButtonType type;

        [SerializeField]
        public Sprite sprite;

        [SerializeField]
        public string localeKey;

        public void OnClicked()
        {
            switch (type)
            {
                case BackButtonType.Home:
                    GameStateManager.ReturnHome();
                    break;
                case BackButtonType.GlobalMap:
                    GameStateManager.OpenGlobalMap();
                    break;
                case BackButtonType.Carrier:
                    GameStateManager.GoToOurCarrier();
                    break;
                case BackButtonType.ClanWar:
                    GameStateManager.OpenClanGlobalMap();
                    break;
                default:
                    // Any value outside the four handled cases throws instead of silently doing
                    // nothing.
                    throw new System.ArgumentOutOfRangeException("type");
            }
        }
    }
}
