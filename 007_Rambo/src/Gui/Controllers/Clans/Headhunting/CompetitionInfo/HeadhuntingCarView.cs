/*
 * Shows a car marker on the headhunting competition track, with its point count and a scroll
 * button. The view stays transparent until its first move. On each move it keeps the button within
 * the screen, clamping it left or right and showing the matching arrow, and it disables the button
 * when the car is focused. Clicking the button asks the view model to scroll the competition to
 * this car's points.
 */
using Rambo.Data;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    [RequireComponent(typeof(CanvasGroup))]
    public class HeadhuntingCarView : HeadhuntingMovableView<HeadhuntingCarViewModel>
    {

        [SerializeField]
        private Text _pointsText = null;
        [SerializeField]
        private Button _scrollButton = null;
        [SerializeField]
        private RectTransform _buttonImage = null;
        [SerializeField]
        private Image _leftArrow = null;
        [SerializeField]
        private Image _rightArrow = null;

        private CanvasGroup _canvasGroup = null;

        private int _points;

        private int Points
        {
            get { return _points; }
            set {
                _points = value;
                _pointsText.text = value.ToString();
            }
        }

        /// <summary>
        /// Alpha starts at 0, so the car stays unseen until OnMove first places it.
        /// </summary>
        private void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.alpha = 0;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _scrollButton.onClick.AddListener(OnScrollClicked);
        }

        private void OnScrollClicked()
        {
            ViewModel.ScrollToCar();
        }

        protected override void PrepareBindings()
        {
           
            base.PrepareBindings();

            Bind(() => Points, vm => vm.Points);

        }

        protected override void OnMove()
        {
            base.OnMove();
            _canvasGroup.alpha = 1;
            ClampButtonInBorders();
            // Runs after clamping, so a focused car ends up with the button disabled even when the
            // clamp has just enabled it.
            if (ViewModel.IsFocused)
            {
                DisableScrollButton();
            }
        }

        private void DisableScrollButton()
        {
            _scrollButton.interactable = false;
            _leftArrow.enabled = false;
            _rightArrow.enabled = false;
        }

        /// <summary>
        /// Centres the button on a point derived from the moving object's offset and width, then
        /// pushes it inside the screen limits. Example: offsetMin.x 0 and width 190 give a centre
        /// of 100, so a button 80 wide spans 60 to 140. The left limit is 80 * 1.25 = 100, which is
        /// above 60, so the button moves to 100..180 and the left arrow shows. If neither limit is
        /// crossed, the button is disabled.
        /// </summary>
        private void ClampButtonInBorders()
        {
            var rightEdge = _movingObject.offsetMin.x + _movingObject.sizeDelta.x / 1.9f;
            var buttonWidth = _buttonImage.sizeDelta.x;
            float w2 = _buttonImage.sizeDelta.x / 2.0f;
            var left = rightEdge - w2;
            var right = rightEdge + w2;

            var bnLeft = _buttonImage.sizeDelta.x * 1.25f;
            // The right limit sits a fifth of the button's width short of PixelPerScreen.
            var bnRight = PixelPerScreen - _buttonImage.sizeDelta.x * 0.2f;

            if (bnLeft > left)
            {
                left = bnLeft;
                right = bnLeft + buttonWidth;
                _leftArrow.enabled = true;
                _rightArrow.enabled = false;
                _scrollButton.interactable = true;
            } else if (bnRight < right)
            {
                right = bnRight;
                left = bnRight - buttonWidth;
                _rightArrow.enabled = true;
                _leftArrow.enabled = false;
                _scrollButton.interactable = true;
            }
            else
            {
                DisableScrollButton();
            }

            _buttonImage.offsetMin = new Vector2(left, _buttonImage.offsetMin.y);
            _buttonImage.offsetMax = new Vector2(right, _buttonImage.offsetMax.y);
        }
    }
}
