/*
 * Reports layout sizes that keep the Image's sprite aspect ratio. On the axis the mode picks, min
 * and preferred sizes come straight from the serialized sizes. On the other axis they are those
 * sizes scaled by the sprite's width over height. The layout system asks for horizontal input
 * before vertical input. Each of those calls switches on the mode by itself, so neither axis reads
 * the other's results. With no sprite every size is zero, and flexible sizes are always zero.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class AspectPreservableLayoutElement : UIBehaviour, ILayoutElement
{
    public enum Mode
    {
        WidthControlsHeight,
        HeightControlsWidth
    }

    public float minWidth { get; private set; }
    public float preferredWidth { get; private set; }
    public float flexibleWidth { get; private set; }
    public float minHeight { get; private set; }
    public float preferredHeight { get; private set; }
    public float flexibleHeight { get; private set; }
    /// <summary>
    /// Priority 1 lets these values win over lower-priority layout elements on the same object,
    /// such as the required Image.
    /// </summary>
    public int layoutPriority { get { return 1; } }

    [SerializeField]
    private Mode _mode;
    [SerializeField]
    private float _minSize;
    [SerializeField]
    private float _preferredSize;

    private Image _image;

    private Image Image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }

    /// <summary>
    /// Sprite width over height, so a 200x100 sprite gives 2. The sprite is read without a check,
    /// so callers test CanCalculate first.
    /// </summary>
    private float Aspect
    {
        get
        {
            var spriteRect = Image.sprite.rect;
            return spriteRect.width / spriteRect.height;
        }
    }

    private bool CanCalculate
    {
        get
        {
            return Image.sprite != null;
        }
    }

    public void CalculateLayoutInputHorizontal()
    {
        if (!CanCalculate)
        {
            minWidth = 0;
            preferredWidth = 0;
            flexibleWidth = 0;
            return;
        }
        
        switch (_mode)
        {
            case Mode.WidthControlsHeight:
                SetWidthFromParent();
                break;
            case Mode.HeightControlsWidth:
                CalculateWidthFromParent();
                break;
            default:
                throw new NotSupportedException("Not supported mode: " + _mode);
        }
    }

    public void CalculateLayoutInputVertical()
    {
        if (!CanCalculate)
        {
            minHeight = 0;
            preferredHeight = 0;
            flexibleHeight = 0;
            return;
        }
        
        switch (_mode)
        {
            case Mode.WidthControlsHeight:
                CalculateHeightFromParent();
                break;
            case Mode.HeightControlsWidth:
                SetHeightFromParent();
                break;
            default:
                throw new NotSupportedException("Not supported mode: " + _mode);
        }
    }

    private void SetWidthFromParent()
    {
        minWidth = _minSize;
        preferredWidth = _preferredSize;
        flexibleWidth = 0;
    }

    private void CalculateWidthFromParent()
    {
        float aspect = Aspect;

        // This is the controlled axis: with aspect 2 and a min size of 50, minWidth becomes 100.
        minWidth = _minSize * aspect;
        preferredWidth = _preferredSize * aspect;
        flexibleWidth = 0;
    }

    private void SetHeightFromParent()
    {
        minHeight = _minSize;
        preferredHeight = _preferredSize;
        flexibleHeight = 0;
    }

    private void CalculateHeightFromParent()
    {
        float aspect = Aspect;

        // Dividing undoes the aspect: a preferred size of 200 with aspect 2 gives a preferred
        // height of 100.
        minHeight = _minSize / aspect;
        preferredHeight = _preferredSize / aspect;
        flexibleHeight = 0;
    }
}
