/*
 * A marker dot for one page of swiping indicators, switching between a normal look and an
 * enlarged, fully opaque look.
 */
using Rambo;
using Rambo.Gui;
using UnityEngine;
using UnityEngine.UI;

[Resource("Gui/Indicators/SwipingGroupMarker")]
public class SwipingGroupMarkerView : GuiView<ViewModelBase>
{
    [SerializeField]
    private Image _image;
    
    [SerializeField]
    private Vector3 _normalScale = Vector3.one * 0.26f;
    [SerializeField]
    private Color _normalColor = new Color(1, 1, 1, 0.86f);

    [SerializeField]
    private Vector3 _highLightScale = Vector3.one * 0.42f;
    [SerializeField]
    private Color _highLightColor = new Color(1, 1, 1, 1);


    /// <summary>
    /// By default a highlighted marker has scale 0.42 and full opacity, and a normal one has scale
    /// 0.26 and 86% alpha, unless the inspector overrides these values.
    /// </summary>
    public void HighLight(bool highlited)
    {
        (transform as RectTransform).localScale = highlited ? _highLightScale : _normalScale;
        _image.color = highlited ? _highLightColor : _normalColor;
    }
}
