/*
 * Keeps one modal blocker in step with a GUI stack. Each UpdateModal finds the frontmost visible
 * dialog and destroys the blocker if there is none. Otherwise it creates the blocker under the
 * root when needed and re-inits it behind that dialog. Disposal destroys the blocker.
 */
using Elravan.Common;
using Elravan.Log;
using Elravan.Gui;
using Rambo.Extension;
using UnityEngine;

namespace Rambo.Gui
{
    public class ModalBlockerActivator : ServiceBase
    {
        private Modal _modal;
        private Transform _root;

        public ModalBlockerActivator()
        {
        }
        
        public void SetRoot(Transform root)
        {
            _root = root;
        }

        public void UpdateModal(GuiStack currentGuiStack)
        {
            if (_modal == null)
            {
                CreateModal();
            }

            var dialog = currentGuiStack.GetTopVisibleDialog();
            if (dialog == null)
            {
                DestroyModal();
                return;
            }

            // Init runs on every update, so the blocker follows whichever dialog is currently
            // frontmost.
            _modal.Init(dialog);
        }

        private void CreateModal()
        {
            if (_modal != null)
            {
                return;
            }

            _modal = Use<IViewFactory>().CreateView<Modal>();
            if (_modal == null)
            {
                Tracer.LogWarning("Failed to create modal", TagType.GUI);
                return;
            }

            ((RectTransform) _modal.transform).ResetRectTransform(_root);
        }
        
        private void DestroyModal()
        {
            if (_modal == null)
            {
                return;
            }

            // Unparenting first takes the blocker out of the hierarchy at once, since
            // Object.Destroy only removes it at the end of the frame.
            _modal.transform.SetParent(null);
            Object.Destroy(_modal.gameObject);
            _modal = null;
        }

        protected override void OnDispose()
        {
            DestroyModal();
            base.OnDispose();
        }
    }
}
