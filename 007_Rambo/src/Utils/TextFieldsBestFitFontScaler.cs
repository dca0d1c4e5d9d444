/*
 * Makes a group of best-fit UI Text fields share one font size. Each field is first capped at the
 * first field's starting size. After the canvas lays them out at the end of the frame, every cap
 * is lowered to the smallest size any field chose. Call Redraw after the text changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Rambo.Utils
{
    public class TextFieldsBestFitFontScaler : MonoBehaviour
    {
        [SerializeField]
        private List<Text> _textFields;

        private int _defaultFontSize;

        private void Start()
        {
            if (_textFields != null && _textFields.Count > 0)
                _defaultFontSize = _textFields[0].fontSize;

            Redraw();
        }

        public void Redraw()
        {
            foreach (var textField in _textFields)
            {
                // Restoring the cap lets fields grow again before they are measured.
                textField.resizeTextMaxSize = _defaultFontSize;
            }

            Canvas.ForceUpdateCanvases();
            StartCoroutine(OnFrameEnded());
        }

        private IEnumerator OnFrameEnded()
        {
            yield return new WaitForEndOfFrame();

            ResizeForBestFit();
        }

        private void ResizeForBestFit()
        {
            int minimalFontSize = _defaultFontSize;
            foreach (var textField in _textFields)
            {
                // fontSizeUsedForBestFit is read after layout, which is why this runs at the end
                // of the frame.
                if (minimalFontSize > textField.cachedTextGenerator.fontSizeUsedForBestFit)
                {
                    minimalFontSize = textField.cachedTextGenerator.fontSizeUsedForBestFit;
                }
            }

            foreach (var textField in _textFields)
            {
                textField.resizeTextMaxSize = minimalFontSize;
            }
        }
    }
}
