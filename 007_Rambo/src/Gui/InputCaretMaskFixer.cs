/*
 * Polls each frame for the caret child that InputField names after its own object plus " Input
 * Caret". Once found, it gives the caret a fully transparent Image if the caret has no Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [RequireComponent(typeof (InputField))]
    public class InputCaretMaskFixer : MonoBehaviour
    {
        private InputField _input;
        private Transform _caret;

        public void Awake()
        {
            _input = GetComponent<InputField>();
        }

        public void Update()
        {
            // Once the caret is found, all further work stops, whether or not an Image was added.
            if (_caret != null)
            {
                //Already fixed;
                return;
            }

            _caret = _input.transform.Find(_input.transform.name + " Input Caret");

            if (_caret == null)
            {
                return;
            }

            Graphic carretGraphic = _caret.GetComponent<Graphic>();
            if (carretGraphic != null)
            {
                return;
            }
            
            Image caretMask = _caret.gameObject.AddComponent<Image>();
            caretMask.color = new Color(1, 1, 1, 0);
        }
    }
}
