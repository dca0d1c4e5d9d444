/*
 * Drives a dialog where the player sets a display name, either in the tutorial or as a free or
 * paid rename. InitTutorial or InitRename sets the title, description and placeholder, and chooses
 * which of the two confirm buttons is shown. OnChanged cleans the typed text into CurrentName.
 * OnDoneClicked trims the name and rejects one equal to the stored player name with a red fade.
 * Otherwise it confirms through a yes/no dialog, with a cost check when the rename costs
 * something, or calls ChangeName directly. Meanwhile the placeholder blinks between two colors,
 * and the dialog moves to the top of the screen while the touch keyboard is visible.
 */
namespace Rambo.Gui.Controllers
{
    using System.Collections;
    using Elravan;
    using Elravan.Locale;
    using Elravan.Social;
    using Rambo.Models;
    using Rambo.SharedLogic;
    using Rambo.Utils;
    using UnityEngine;
    using UnityEngine.UI;
    using Debug = UnityEngine.Debug;

    /// <summary>
    /// Controller class of the Gui/NameDialog GUI.
    /// </summary>
    [Rambo.Resource("Gui/NameDialog")]
    public class NameDialog : GuiController
    {
        /// <summary>
        /// Used both as the input field's character limit and as the cut applied to a default name
        /// in InitTutorial.
        /// </summary>
        private const int _maxNameLength = 16;

        [SerializeField] private RectTransform _dialog;
        [SerializeField] private Text _title;
        [SerializeField] private InputField _nameField;
        [SerializeField] private Button _doneButton;
        [SerializeField] private Button _changeForRealButton;
        [SerializeField] private Text _placeholder;
        [SerializeField] private Text _description;
        [SerializeField] private Text _cost;
        /// <summary>
        /// The two colors the placeholder fades between; BlinkPlaceholder swaps them after each
        /// fade so the direction reverses.
        /// </summary>
        [SerializeField] private Color _blinkColor1 = new Color(0.2509804f, 0.11764706f, 0.13725491f);
        [SerializeField] private Color _blinkColor2 = new Color(0.4392157f, 0.3764706f, 0.38431373f);
        [SerializeField] private Transform _closeButton;

        /// <summary>
        /// Last seen touch-keyboard visibility, so Update repositions the dialog only on a change.
        /// </summary>
        private bool _prevKeyboardState;
        private string _currentName;
        /// <summary>
        /// Set only by InitTutorial; in rename mode it stays unset, so an empty field cannot be
        /// submitted there.
        /// </summary>
        private string _defaultName;
        /// <summary>
        /// Set only by the two rename modes, so in the tutorial OnDoneClicked calls ChangeName
        /// without a confirmation alert.
        /// </summary>
        private bool showAlert;
        private System.Action onNotEnoughReal;

        /// <summary>
        /// Returns the typed name when it is non-empty, else _defaultName; the setter writes the
        /// value back into the input field and refreshes both confirm buttons.
        /// </summary>
        private string CurrentName
        {
            get
            {
                if (!string.IsNullOrEmpty(_currentName))
                {
                    return _currentName;
                }

                return _defaultName;
            }
            set
            {
                _currentName = value;
                _nameField.text = _currentName;
                this.ResetDoneButtonState();
            }
        }

        /// <summary>
        /// Confirm buttons start disabled unless a typed or default name already exists; the blink
        /// coroutine runs until coroutines are stopped.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            this.ResetDoneButtonState();

            this.StartCoroutine(this.BlinkPlaceholder());
        }

        public void InitTutorial()
        {
            IsModal = true;
            // Default name lookup order is Facebook, Game Center, Google, then the stored player
            // name, then a localized fallback; each social result also goes into _defaultName.
            string defaultName       = _defaultName = SocialManager.Instance.GetUserName(SocialPlatform.Facebook);

            if(string.IsNullOrEmpty(defaultName))
            {
                defaultName = _defaultName =  SocialManager.Instance.GetUserName(SocialPlatform.GameCenter);
            }

            if(string.IsNullOrEmpty(defaultName))
            {
                defaultName = _defaultName = SocialManager.Instance.GetUserName(SocialPlatform.Google);
            }

            if(string.IsNullOrEmpty(defaultName))
            {
                defaultName = _logic.Data.self.player.name;
            }

            // The localized fallback is used only as placeholder text and never enters
            // _defaultName. Any real name is cut to the length limit; for example, a 20-character
            // Facebook name keeps its first 16 characters.
            if(string.IsNullOrEmpty(defaultName))
            {
                defaultName = "name_dialog_default_name".Localize();
            }else 
            {
                _defaultName = defaultName = defaultName.Substring(0, Mathf.Min(defaultName.Length, _maxNameLength));
            }
            
            _nameField.characterLimit = _maxNameLength;
            _placeholder.text = defaultName;

            // No close button in the tutorial, so the player has to pick a name.
            _closeButton.gameObject.SetActive(false);

            UpdateTitle("name_dialog_title");
            _changeForRealButton.gameObject.SetActive(false);
            _doneButton.gameObject.SetActive(true);
            _doneButton.GetComponentInChildren<Text>().text = "done_button".Localize();

            _description.text = "name_dialog_label".Localize();
        }

        /// <summary>
        /// onNotEnoughReal is kept for the confirmation alert's not-enough-currency path, which
        /// invokes it and then closes this dialog.
        /// </summary>
        public void InitRename(System.Action onNotEnoughReal)
        {
            this.onNotEnoughReal = onNotEnoughReal;
            IsModal = true;
            _closeButton.gameObject.SetActive(true);
            _nameField.characterLimit = _maxNameLength;
            _placeholder.text = _dataCenter.PlayerModel.Name;

            // A positive cost selects paid mode, which shows the cost and the pay button instead
            // of Done.
            if (_logic.Queries.Player.NextRenameCost() > 0)
            {
                InitPayedRenameMode();
            }
            else
            {
                InitFreeRenameMode();
            }
        }

        private void InitFreeRenameMode()
        {
            showAlert = true;

            _closeButton.gameObject.SetActive(true);
            UpdateTitle("new_name_dialog_title");
            _changeForRealButton.gameObject.SetActive(false);
            _doneButton.gameObject.SetActive(true);
            _doneButton.GetComponentInChildren<Text>().text = "done_button".Localize();

            _description.text = "new_name_free_descr".Localize();
        }

        private void InitPayedRenameMode()
        {
            showAlert = true;

            UpdateTitle("new_name_dialog_title");
            _changeForRealButton.gameObject.SetActive(true);
            _doneButton.gameObject.SetActive(false);
            _doneButton.GetComponentInChildren<Text>().text = "done_button".Localize();

            _description.text = "new_name_for_real_descr".Localize();
            _cost.text = _logic.Queries.Player.NextRenameCost().ToString();
        }

        private void UpdateTitle(string key)
        {
            // The localized title is shown uppercased with invariant culture rules.
            _title.text = key.Localize().ToUpperInvariant();
        }

        public void OnDoneClicked()
        {
            // Empty only when both the typed and the default name are empty; refresh the buttons
            // and ignore the click.
            if (string.IsNullOrEmpty(CurrentName))
            {
                this.ResetDoneButtonState();
                return;
            }
            
            // Goes through the setter, so trailing spaces left by OnChanged's TrimStart are
            // removed from the field too; a name of only spaces stops here.
            CurrentName = CurrentName.Trim();
            if (string.IsNullOrEmpty(CurrentName))
            {
                return;
            }

            if (NameIsSame())
            {
                // StopAllCoroutines also ends the placeholder blink started in Start, not just an
                // earlier same-name animation.
                this.StopAllCoroutines();
                StartCoroutine(SameNameAnimationCoroutine());
                return;
            }

            if (showAlert)
            {
                var managerAlert = _guiManager.ShowDialog<SimpleDialog>();
                managerAlert.IsModal = true;
                managerAlert.InitYesNoDialog(
                    title: "new_name_alert_title".Localize(),
                    text: "new_name_alert_text".Localize(CurrentName),
                    yesText: "new_name_alert_confirm_button".Localize(),
                    noText: "cancel_button".Localize());

                // The cost check is attached only for paid renames; for example, a cost of 50
                // becomes a requirement of 50 "real".
                var renameCost = _logic.Queries.Player.NextRenameCost();
                if (renameCost > 0)
                {
                    var playerResources = PlayerResources.Create(new System.Collections.Generic.Dictionary<string, int>()
                {
                    {"real", renameCost},
                });

                    managerAlert.InitCostCheck(playerResources);
                }

                // Yes runs ChangeName; the not-enough-currency path notifies the caller and then
                // closes this dialog.
                managerAlert.OnYesCallback += ChangeName;
                managerAlert.OnNotEnougthRealCallback += () => {
                                         onNotEnoughReal?.Invoke();
                    this.Close(); };
            }
            else
            {
                ChangeName();
            }
        }

        private void ChangeName()
        {
            Debug.Log("Changing name");
            // Close is passed as the command's completion callback, so the dialog stays open until
            // the command calls it.
            _logic.Commands.SetPlayerName(CurrentName, this.Close);
        }

        public void OnChanged()
        {
            // Strips what CharsValidator treats as non-characters plus leading whitespace; the
            // setter puts the cleaned text back into the field.
            CurrentName = CharsValidator.RemoveNonCharacters(_nameField.text).TrimStart();

            //Update dirty Text
            var lineType = _nameField.lineType;
            // The line type is swapped only around SetAllDirty to force the text component to
            // rebuild, then restored unchanged.
            _nameField.lineType = InputField.LineType.MultiLineSubmit;
            _nameField.textComponent.SetAllDirty();
            _nameField.lineType = lineType;
        }

        private void ResetDoneButtonState()
        {
            // Both confirm buttons share one rule: enabled when either a typed or a default name
            // is present.
            _doneButton.interactable = !string.IsNullOrEmpty(_currentName) || !string.IsNullOrEmpty(_defaultName);
            _changeForRealButton.interactable = !string.IsNullOrEmpty(_currentName) || !string.IsNullOrEmpty(_defaultName);
        }

        private void UpdateDialogPosition(bool isSoftKeyboardVisible)
        {
            // With the keyboard visible, anchors and pivot go to top-center (0.5, 1) so the dialog
            // sits at the screen top; otherwise it is centered at (0.5, 0.5).
            var toPosition = isSoftKeyboardVisible ? new Vector2(0.5f, 1f) : (Vector2.one * 0.5f);
            _dialog.anchorMin = _dialog.anchorMax = _dialog.pivot = toPosition;
        }

        /// <summary>
        /// Each frame adds deltaTime; at 0.25 s the color is halfway between the two. Once past 0.5
        /// s the colors swap and the timer resets, giving an endless back-and-forth fade. Lerp
        /// clamps, so an overshooting frame shows the end color.
        /// </summary>
        private IEnumerator BlinkPlaceholder()
        {
            const float totalTime = 0.5f;
            var timePass = 0f;
            while (true)
            {
                timePass += Time.deltaTime;
                _placeholder.color = Color.Lerp(_blinkColor1, _blinkColor2, timePass / totalTime);
                if (timePass > totalTime)
                {
                    var value = _blinkColor1;
                    _blinkColor1 = _blinkColor2;
                    _blinkColor2 = value;
                    timePass = 0f;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Polls keyboard visibility every frame, since the code has no event for it here.
        /// </summary>
        private void Update()
        {
            if (_prevKeyboardState != TouchScreenKeyboard.visible)
            {
                this.UpdateDialogPosition(TouchScreenKeyboard.visible);
                _prevKeyboardState = TouchScreenKeyboard.visible;
            }
        }
        
        /// <summary>
        /// Exact, case-sensitive match against the stored player name; a null stored name always
        /// counts as different.
        /// </summary>
        private bool NameIsSame()
        {
            if (_logic.Data.self.player.name != null)
            {
                return (_logic.Data.self.player.name == CurrentName);
            }

            return false;
        }
        
        /// <summary>
        /// Starts near red and fades to black over about 3 s in 0.2 s steps, about 15 steps. For
        /// example, the first step uses 2.8/3 ≈ 0.93 toward red. The final assignment forces pure
        /// black, since float steps may not land on zero.
        /// </summary>
        private IEnumerator SameNameAnimationCoroutine()
        {
            float duration = 3f;
            float time = duration;
            float step = 0.2f;
            
            _guiManager.ShowAlert("new_name_same_name_alert".Localize());
            
            while (time > 0)
            {
                time -= step;
                _nameField.textComponent.color = Color.Lerp(Color.black, Color.red, time / duration);
                
                yield return new WaitForSeconds(step);
            }

            _nameField.textComponent.color = Color.black;
        }

        /// <summary>
        /// Back closes the dialog and reports the button as handled.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            Close();

            return true;
        }
    }
}
