/*
 * Frames one tooltip content view. It shows the tail on the side that faces the target and sets
 * its width to the content width plus layout padding. It fades in and out, except at quality level
 * 0. It closes on a touch outside it or a close request from the content, unless CloseForbidden is
 * set. After each render it moves itself, and its tail, to keep inside the container canvas.
 * SetContainerCanvas and UpdatePlace must run before the first render, because the position
 * correction reads both the canvas and the current tail.
 */
using System;
using System.Collections;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Gui.Data;
using Rambo.Gui.Tooltips;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using AnimationState = Rambo.Gui.Controllers.Elements.Tooltips.AnimationState;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/Tooltips/HelpTooltip")]
    public sealed class HelpTooltip : HelpTooltipView
    {
        [SerializeField]
        GameObject _tailTop;

        [SerializeField]
        GameObject _tailBottom;
        
        [SerializeField]
        GameObject _tailLeft;

        [SerializeField]
        GameObject _tailRight;

        [SerializeField]
        VerticalLayoutGroup _verticalLayoutGroup;
        
        TouchOutsideHandler _touchOutsideHandler;

        /// <summary>
        /// Placement last given to UpdatePlace; CorrectPosition reads it to choose which tail
        /// offset and which clamps apply.
        /// </summary>
        TooltipPlace _place;

        GameObject _tailCurrent;

        [SerializeField]
        float _fadeSpeed = 10f;

        AnimationState _fading;

        public event Action OnOutsideClick;
        /// <summary>
        /// When true, TryClose returns without closing, which blocks every close path in this class
        /// that goes through it: content close, outside touch and end of fade.
        /// </summary>
        public bool CloseForbidden { get; set; }

        /// <summary>
        /// Size recorded at the last position correction; null until the first one.
        /// TryCorrectPosition skips the work while the size still equals it.
        /// </summary>
        Vector2? _tooltipSize;
        
        UnityEngine.Canvas _containerCanvas;

        public ITooltipContentView Content { get; private set; }

        public GameObject Tail
        {
            get { return _tailCurrent; }
        }

        public void SetContainerCanvas(UnityEngine.Canvas canvas)
        {
            _containerCanvas = canvas;
        }

        /// <summary>
        /// Picks the tail on the opposite edge so it points back at the target: Top and CenterAbove
        /// put the tooltip above, so the bottom tail shows. A placement outside the switch keeps
        /// the previous tail. Afterwards only the current tail stays active, or none if no tail was
        /// ever chosen.
        /// </summary>
        public void UpdatePlace(TooltipPlace place)
        {
            _place = place;

            switch (_place)
            {
                case TooltipPlace.CenterAbove:
                case TooltipPlace.Top:
                    _tailCurrent = _tailBottom;
                    break;
                case TooltipPlace.CenterRight:
                case TooltipPlace.Right:
                    _tailCurrent = _tailLeft;
                    break;
                case TooltipPlace.CenterLeft:
                case TooltipPlace.Left:
                    _tailCurrent = _tailRight;
                    break;
                case TooltipPlace.CenterBelow:
                case TooltipPlace.Bottom:
                    _tailCurrent = _tailTop;
                    break;
            }

            _tailBottom.SetActive(_tailCurrent == _tailBottom);
            _tailLeft.SetActive(_tailCurrent == _tailLeft);
            _tailRight.SetActive(_tailCurrent == _tailRight);
            _tailTop.SetActive(_tailCurrent == _tailTop);
        }
        
        [Obsolete("Use InitWithPrefab<PType> instead")]
        public HelpTooltipContentBase InitWithPrefab(HelpTooltipContentBase prefab, TooltipPlace place)
        {
            // Place is set first so the tail exists before content does. The content's minimum
            // size is then fixed before BindContent measures its width.
            UpdatePlace(place);

            var helpTooltipContentBase = InstantiateChildView(prefab.GetType(), prefab.gameObject, transform) as HelpTooltipContentBase;
            helpTooltipContentBase.SetupWrapingLayout();
            BindContent(helpTooltipContentBase);
            helpTooltipContentBase.BindContainer(this);
            return helpTooltipContentBase;
        }
        
        /// <summary>
        /// Width becomes content width plus horizontal padding, e.g. 300 + 12 + 12 = 324, and
        /// height is set to 0. ForceUpdateCanvases runs first so the content's size reflects the
        /// current layout.
        /// </summary>
        public void BindContent(ITooltipContentView content)
        {
            Content = content;
            // A close from the content goes through TryClose, so CloseForbidden also holds it
            // back.
            Content.CloseHandler += OnContentClosed;
            
            UnityEngine.Canvas.ForceUpdateCanvases();
            RectOffset padding = _verticalLayoutGroup.padding;
            RectTransform rect = gameObject.RectTransform();
            rect.sizeDelta = new Vector2(x: Content.RectTransform.sizeDelta.x + padding.left + padding.right, y: 0f);
        }

        void TryClose()
        {
            if (CloseForbidden)
            {
                return;
            }
            Close();
        }

        void OnContentClosed(IView view)
        {
            TryClose();
        }

        [Obsolete("Use only for initWithPrefab")]
        IView InstantiateChildView(Type type, GameObject prefab, Transform parent)
        {
            var obj = prefab.InstantiateInParent(parent);
            var component = obj.GetComponent(type);
            if (component == null)
            {
                // Fails early when the prefab lacks the requested component type.
                throw new MissingReferenceException("prefab : " + prefab.name + "doesn't contain component : " + type);
            }
            var res = component as IView;
            SetUpChildModel(res);
            
            return res;
        }

        [Obsolete("Use only for initWithPrefab")]
        void SetUpChildModel(IView item)
        {
            ShareContainer(item);
            // The child view model is made from this tooltip's own view model and linked to the
            // new view.
            var itemModel = ViewModel.CreateChildViewModel(item.ViewModelType);
            item.SetViewModel(itemModel, link : true);
        }

        void Start()
        {
            // At the lowest quality level no fade runs; otherwise the tooltip starts transparent
            // and Update raises its alpha.
            if (QualitySettings.GetQualityLevel() == 0)
            {
                _fading = AnimationState.None;
            }
            else
            {
                CanvasGroup.alpha = 0;
                _fading = AnimationState.FadeIn;
            }

            // The handler is added at runtime, and its pointer-down event routes to
            // OnPointerOutside.
            _touchOutsideHandler = gameObject.AddComponent<TouchOutsideHandler>();
            _touchOutsideHandler.OnPointerDown += OnPointerOutside;
            _touchOutsideHandler.AddHost(gameObject);
        }

        void OnDestroy()
        {
            if (_touchOutsideHandler != null)
            {
                _touchOutsideHandler.RemoveHost(gameObject);
                _touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
            }

            _containerCanvas = null;
        }

        /// <summary>
        /// Alpha moves by _fadeSpeed per second; with the default of 10, a full fade takes about
        /// 0.1 s. Once the fade-out reaches alpha 0, the close is finished at the end of the frame.
        /// </summary>
        void Update()
        {
            if (_fading == AnimationState.FadeIn)
            {
                if (CanvasGroup != null && CanvasGroup.alpha < 1f)
                {
                    CanvasGroup.alpha += _fadeSpeed * Time.deltaTime;
                }
            }
            else
            {
                if (_fading == AnimationState.FadeOut)
                {
                    if (CanvasGroup != null && CanvasGroup.alpha > 0f)
                    {
                        CanvasGroup.alpha -= _fadeSpeed * Time.deltaTime;
                    }
                    else
                    {
                        StartCoroutine(CloseAtEndOfFrame());
                    }
                }
            }
        }

        /// <summary>
        /// Close request: at quality level 0 the close is finished at the end of this frame.
        /// Otherwise the fade-out starts and Update finishes the close.
        /// </summary>
        protected override void OnClose()
        {
            if (QualitySettings.GetQualityLevel() == 0)
            {
                _fading = AnimationState.None;
                StartCoroutine(CloseAtEndOfFrame());
            }
            else
            {
                _fading = AnimationState.FadeOut;
            }
        }

        /// <summary>
        /// Waits for the end of the frame, stops this object's coroutines, then closes through
        /// TryClose, which still honours CloseForbidden.
        /// </summary>
        IEnumerator CloseAtEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            if (gameObject != null)
            {
                StopAllCoroutines();
            }
            TryClose();
        }

        void OnPointerOutside(GameObject obj)
        {
            // Listeners hear about the outside touch before the close is tried, so they are told
            // even when CloseForbidden blocks it.
            if (OnOutsideClick != null)
            {
                OnOutsideClick();
            }

            TryClose();
        }

        void TryCorrectPosition()
        {
            if (_tooltipSize != null && _tooltipSize.Value == this.RectTransform().sizeDelta)
            {
                return;
            }
            
            CorrectPosition();
        }

        void OnRectTransformDimensionsChange()
        {
            // Size changes are ignored before the first correction; OnRenderObject makes that
            // first one.
            if (_tooltipSize == null)
            {
                return;
            }

            TryCorrectPosition();
        }

        void OnRenderObject()
        {
            TryCorrectPosition();
        }

        /// <summary>
        /// For the four edge placements, moves the tooltip away from the target by the tail's size;
        /// Center placements get no such move. Then clamps the tooltip inside the container canvas
        /// on every side. Edges come from anchoredPosition, size and pivot and are compared against
        /// 0 and the canvas size, so anchoredPosition is taken as measured from the canvas's
        /// lower-left corner.
        /// </summary>
        void CorrectPosition()
        {
            var trans = (RectTransform) transform;
            var tailRect = (RectTransform) _tailCurrent.transform;

            switch (_place)
            {
                case TooltipPlace.Top:
                {
                    trans.anchoredPosition += new Vector2(0, tailRect.sizeDelta.y);
                    break;
                }
                case TooltipPlace.Right:
                {
                    trans.anchoredPosition += new Vector2(tailRect.sizeDelta.x, 0f);
                    break;
                }
                case TooltipPlace.Left:
                {
                    trans.anchoredPosition -= new Vector2(tailRect.sizeDelta.x, 0f);
                    break;
                }
                case TooltipPlace.Bottom:
                {
                    trans.anchoredPosition -= new Vector2(0, tailRect.sizeDelta.y);
                    break;
                }
            }

            Vector2 size = (((RectTransform) _containerCanvas.transform)).rect.size;

            _tooltipSize = trans.sizeDelta;

            // Bottom edge: e.g. y 30, height 100 and pivot 0.5 give 30 - 50 = -20, so the tooltip
            // moves up by 20 to sit on the canvas bottom.
            float correctionY = trans.anchoredPosition.y - _tooltipSize.Value.y * (trans.pivot.y);

            bool isVerticalPlace = _place == TooltipPlace.Left || _place == TooltipPlace.Right || _place == TooltipPlace.CenterLeft || _place == TooltipPlace.CenterRight;

            if (correctionY < 0)
            {
                trans.anchoredPosition -= new Vector2(0, correctionY);

                // For side placements the tail moves back by the same amount, so it keeps pointing
                // at the target while the body slides.
                if (isVerticalPlace)
                {
                    ((RectTransform) _tailCurrent.transform).anchoredPosition += new Vector2(0, correctionY);
                }
            }

            // Top overflow is the canvas height minus the tooltip's top edge; a negative value
            // means it sticks out above and is moved down.
            correctionY = size.y - (trans.anchoredPosition.y + _tooltipSize.Value.y * (1f - trans.pivot.y));

            if (correctionY < 0)
            {
                trans.anchoredPosition += new Vector2(0, correctionY);

                if (isVerticalPlace)
                {
                    ((RectTransform) _tailCurrent.transform).anchoredPosition -= new Vector2(0, correctionY);
                }
            }

            // The horizontal checks also keep clear of safe-area insets, using x as the left inset
            // and z as the right one.
            var safeArea = DeviceSafeAreaProvider.SafeAreaOffsets;
            float correctionX = trans.anchoredPosition.x - _tooltipSize.Value.x * (trans.pivot.x) - safeArea.x;

            bool isHorizontalPlace = _place == TooltipPlace.Top || _place == TooltipPlace.Bottom || _place == TooltipPlace.CenterAbove || _place == TooltipPlace.CenterBelow;

            if (correctionX < 0)
            {
                trans.anchoredPosition -= new Vector2(correctionX, 0);

                // For above and below placements the tail shifts back sideways, so it stays over
                // the target.
                if (isHorizontalPlace)
                {
                    ((RectTransform) _tailCurrent.transform).anchoredPosition += new Vector2(correctionX, 0);
                }
            }

            // Right edge: e.g. canvas width 1000, x 950, width 200, pivot 0.5 and right inset 0
            // give 1000 - 1050 = -50, so the tooltip moves left by 50.
            correctionX = size.x - (trans.anchoredPosition.x + _tooltipSize.Value.x * (1f - trans.pivot.x)) - safeArea.z;

            if (correctionX < 0)
            {
                trans.anchoredPosition += new Vector2(correctionX, 0);

                if (isHorizontalPlace)
                {
                    ((RectTransform) _tailCurrent.transform).anchoredPosition -= new Vector2(correctionX, 0);
                }
            }
        }
    }
}
