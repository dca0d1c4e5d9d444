/*
 * Implements a Unity Button that tints spans of text instead of its own graphic, using its
 * GameObject name as the key into the parent BidirectionalTextWithEvents's per-class character ids
 * and hit areas. IsRaycastLocationValid accepts the pointer only inside one of the areas stored
 * for that name, and records the index of the matched area as the hover id. DoStateTransition then
 * recolours each occurrence: the hovered one gets the real state and the others get Normal, unless
 * the state is Disabled, which applies to all. Colours are passed to the text as RRGGBBAA hex
 * strings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Locales
{

    [System.Serializable]
    [RequireComponent(typeof (RectTransform),typeof(CanvasRenderer),typeof(Image))]
    public class TextEventButton : Button, ICanvasRaycastFilter
    {

        public BidirectionalTextWithEvents targetText;
        /// <summary>
        /// -1 means no occurrence is hovered; only IsRaycastLocationValid sets it.
        /// </summary>
        private int hoverId = -1;


        /// <summary>
        /// Finds the text if it is unset, then reapplies Normal or Disabled instantly when this
        /// name has character entries.
        /// </summary>
        public void WrapperForValidation()
        {
            if (targetText == null)
            {
                targetText = GetComponentInParent<BidirectionalTextWithEvents>();
            }

            if (targetText.charsIdForClass.ContainsKey(name))
            {
                DoStateTransition(interactable ? SelectionState.Normal : SelectionState.Disabled, true);

            }

        }

        protected override void Start()
        {
            base.Start();
            // Start always fetches the parent text again, replacing any reference assigned
            // earlier.
            targetText = GetComponentInParent<BidirectionalTextWithEvents>();
        }

        private string ColorToHex(Color32 color)
        {
            // For example, (255, 128, 0, 255) gives "FF8000FF".
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
        }
        protected override void  DoStateTransition (SelectionState state, bool instant)
        {
            // Without a text or entries for this name, transitions do nothing.
            if (targetText == null || !targetText.charsIdForClass.ContainsKey(name))
            {

                return;
            }


            for (var i = 0; i <targetText.charsIdForClass[name].Count; i++)
            {
                // For example, with three occurrences, hoverId 1 and state Highlighted, occurrence
                // 0 gets Normal, 1 gets Highlighted and 2 gets Normal.
                InternalDoStateTransition(i,state == SelectionState.Disabled || hoverId ==i?state:SelectionState.Normal,instant);
            }


        }

        private void InternalDoStateTransition(int id, SelectionState state, bool instant)
        {
            var tintColor = string.Empty;
            // Any state not listed passes an empty colour string.
            switch (state)
            {
                case SelectionState.Normal:
                    tintColor = ColorToHex(colors.normalColor);
                    break;
                case SelectionState.Pressed:
                    tintColor = ColorToHex(colors.pressedColor);
                    break;
                case SelectionState.Highlighted:
                    tintColor = ColorToHex(colors.highlightedColor);
                    break;
                case SelectionState.Disabled:
                    tintColor = ColorToHex(colors.disabledColor);
                    break;
            }

            targetText.ChangeTextColor(gameObject.name, id, tintColor);
        }



        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(targetText.rectTransform, sp, eventCamera, out localPoint);

            // A button whose name has no area deactivates its own GameObject and stops receiving
            // events.
            if (!targetText.areaForClass.ContainsKey(gameObject.name))
            {
                gameObject.SetActive(false);

                return false;
            }

            // linkId counts the outer area groups, so it matches the occurrence index used by
            // DoStateTransition; one group can hold several rectangles.
            var linkId = 0;
            foreach (var linkRect in targetText.areaForClass[gameObject.name])
            {
                foreach (var rect in linkRect)
                {
                    if (rect.Contains(localPoint))
                    {
                        hoverId = linkId;
                        return true;
                    }
                }
                linkId++;
            }
            // A miss clears the hover, so the next transition tints every occurrence Normal.
            hoverId = -1;
            return false;
        }



    }
}
