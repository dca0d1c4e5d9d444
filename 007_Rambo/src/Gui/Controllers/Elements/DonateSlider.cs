using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// Базовый класс донейт-слайдера.
    /// Слайдер не двигается, когда его двигают, а наоборот: когда двигают слайдер, то двигается курсор.
    /// </summary>
    [System.Serializable]
    public class DonateSlider : Slider
    {
        private Image _backgroundImage;
        private Vector2 _lastPosition;
        private bool _moveByHandle;
        private Camera _uiCamera;

        //чтобы установить фейковый фон в нужное положение изменяя offset-ы (в UX-Issue часть"Sliders and filling")
        private RectTransform _limiterRect;
        private RectTransform _fakeBGRect;
        private int _maxCapacity;

        protected override void Awake()
        {
            base.Awake();
            _backgroundImage = transform.Find("Back").GetComponent<Image>();
        }

        protected override void Start()
        {
            base.Start();
            // The root object must hold a Canvas. Its worldCamera may be null for overlay
            // canvases, which RectTransformUtility accepts.
            var canvas = transform.root.GetComponent<Canvas>();
            _uiCamera = canvas.worldCamera;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // The base handler is not called, so a press alone never changes the value. It only
            // records whether the press hit the handle and where the drag starts.
            _moveByHandle = RectTransformUtility.RectangleContainsScreenPoint(handleRect, eventData.pressPosition, _uiCamera);
            _lastPosition = eventData.pressPosition;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (!_moveByHandle)
            {
                var moving = eventData.position - _lastPosition;
                // The last position is updated every frame, so each delta covers only the most
                // recent movement.
                _lastPosition = eventData.position;
                // This replaces the pointer position with the handle's screen position plus the
                // drag delta, so base.OnDrag moves the handle by the drag distance instead of
                // jumping to the finger.
                eventData.position = RectTransformUtility.WorldToScreenPoint(_uiCamera, handleRect.position) + moving;
            }

            base.OnDrag(eventData);
        }

        /// <summary>
        /// Устанавливает бэкграунд слайдера в активное состояние (чтобы ярко подсветить).
        /// </summary>
        /// <param name="isActive">true, когда слайдер активный.</param>
        public void SetActive(bool isActive)
        {
            // Only the alpha changes: 1 when active and 0.33 when dimmed.
            var color = new Color(_backgroundImage.color.r, _backgroundImage.color.g, _backgroundImage.color.b, isActive ? 1f : 0.33f);
            _backgroundImage.color = color;
            fillRect.gameObject.SetActive(isActive);
            handleRect.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Устанавливает параметры для "Ограничителя" (в UX-Issue часть "Sliders and filling")
        /// rect - это розовый квадратик, который обозначает, где начинается полезная часть слайдера
        /// остальное - прикрывается фейковым фоном
        /// </summary>
        /// <param name="limiter">Лимитер (rectTransform).</param>
        /// <param name="fakeBG">FakeBG (filln image rectTransform).</param>
        public void SetSliderLimiter(RectTransform limiter, RectTransform fakeBG)
        {
            _limiterRect = limiter;
            _fakeBGRect = fakeBG;
        }

        /// <summary>
        /// Установить текущие параметры донейт-слайдера: максимальное значение (то, что накоплено за определенное время),
        /// и его емкость (сколько можно максимально донести за определенное время), от которых будет зависеть положение "Ограничителя" (Залипания)
        /// </summary>
        /// <param name="maxValue">Текущий максимум слайдера.</param>
        /// <param name="maxCapacity">Текущая емкость слайдера.</param>
        public void SetLimitParameters(int maxValue, int maxCapacity)
        {
            this.maxValue = maxValue;
            this._maxCapacity = maxCapacity;
            UpdateLimiterPosition();
        }

        /// <summary>
        /// Positions the limiter.
        /// </summary>
        public void UpdateLimiterPosition()
        {
            // Equal or larger capacity leaves the whole range usable, so the limiter and cover are
            // hidden.
            if (_maxCapacity < maxValue)
            {
                //присутствует ограничитель
                SetActiveLimiter(true);

                float width = GetComponent<RectTransform>().rect.width;
                // Slider.maxValue is a float, so this divides as floats. Since capacity is below
                // the maximum, the ratio is below 1 and the limiter sits left of the centre-based
                // range end. For example, width 400, capacity 30 and maximum 100 give 400 * (0.3 -
                // 0.5) = -80.
                float limPos = width * (float)(_maxCapacity / maxValue - 0.5);

                float curPos = _limiterRect.anchoredPosition.x;
                // This is the distance the limiter moves this time. The fake background edge is
                // shifted by the same amount, so the adjustment is relative to its previous state
                // and depends on every earlier call.
                float subtranctPos = curPos - limPos;
                _limiterRect.anchoredPosition = new Vector2(limPos, 0f); // - right and + left
                _fakeBGRect.offsetMin -= new Vector2(subtranctPos, 0f); // + left and - right
            }
            else
            {
                //лимитера нет
                SetActiveLimiter(false);
            }
        }

        /// <summary>
        /// Устанавливает активность ограничительных элементов
        /// </summary>
        /// <param name="isActive">Состояние видимости элемента: true - видно, false - не видно.</param>
        private void SetActiveLimiter(bool isActive)
        {
            _limiterRect.gameObject.SetActive(isActive);
            _fakeBGRect.gameObject.SetActive(isActive);
        }
    }
}
