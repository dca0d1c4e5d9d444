/*
 * Places a blocker behind a dialog. Init reparents it beside the dialog and puts it directly
 * before the dialog among siblings. It also fits the blocker to the safe area and matches the
 * dialog's canvas one sorting order lower. Clicking the blocker closes the dialog unless the
 * dialog is modal.
 */
using Elravan.Common;
using Elravan.Gui;
using Rambo.Extension;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [Resource("Gui/Modal")]
    public class Modal : View<ViewModelBase>
    {
        private IGuiView _dialogView;

        public Modal()
        {
        }

        public void Init(IGuiView dialogView)
        {
            _dialogView = dialogView;
            SetSelfBehindDialog();
            TryActivateCanvas();
        }

        public void OnClicked()
        {
            if (_dialogView != null && !_dialogView.IsModal)
            {
                _dialogView.Close();
            }
        }

        private void SetSelfBehindDialog()
        {
            Transform dialogTransform = ((Component) _dialogView).transform;

            transform.SetParent(dialogTransform.parent, false);
            // Moving to the end first means the dialog's index, read afterwards, is the slot just
            // before the dialog. With siblings [M, X, D], M goes last to give [X, D, M]; D is then
            // at 1, and inserting M at 1 gives [X, M, D].
            transform.SetAsLastSibling();

            var siblingIndex = Mathf.Max(dialogTransform.GetSiblingIndex(), 0);
            transform.SetSiblingIndex(siblingIndex);

            var modalRectTransform = (RectTransform) transform;
            modalRectTransform.ResetRectTransform();
            DeviceSafeAreaProvider.ResizeRectBySafeArea(modalRectTransform);
        }

        private void TryActivateCanvas()
        {
            Canvas dialogCanvas = ((Component) _dialogView).GetComponent<Canvas>();

            if (dialogCanvas != null)
            {
                // Example: a dialog canvas at sortingOrder 10 puts the modal at 9, just below it.
                // Without a dialog canvas, the modal's own canvas and raycaster are removed.
                EnableCanvas(dialogCanvas.sortingOrder - 1);
            }
            else
            {
                DisableCanvas();
            }
        }

        private void EnableCanvas(int sortingOrder)
        {
            Canvas canvas = gameObject.EnsureComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder;
            gameObject.EnsureComponent<GraphicRaycaster>();
        }

        private void DisableCanvas()
        {
            var raycaster = gameObject.GetComponent<GraphicRaycaster>();
            if (raycaster != null)
            {
                Destroy(raycaster);
            }

            var canvas = gameObject.GetComponent<Canvas>();
            if (canvas != null)
            {
                Destroy(canvas);
            }
        }
    }
}
