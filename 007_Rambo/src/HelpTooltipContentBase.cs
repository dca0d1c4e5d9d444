/*
 * Base for help tooltip content. It records its HelpTooltip container and passes the container's
 * outside clicks on through its own event. It places the container next to a target and reaches
 * reward factories through its view model.
 */
using System;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Tooltips;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
public class HelpTooltipContentBase : TooltipContentBase<HelpTooltipContentBaseViewModel>
{
    /// <summary>
    /// Null until BindContainer runs.
    /// </summary>
    protected HelpTooltip _contanerTooltip;

    [Obsolete("DO NOT USE. Added only for backward compatibility")]
    public HelpTooltip ContainerTooltip
    {
        get { return _contanerTooltip; }
    }

    public event Action OnOutsideClick;

    /// <summary>
    /// The content's behaviour of the given kind on the tooltip's object.
    /// </summary>
    public T GetTooltipBehaviour<T>() where T : HelpTooltipContentBase
    {
        return GetComponent<T>();
    }

    /// <summary>
    /// Fixes the minimum width and height at the current size, so the container's layout cannot
    /// shrink the content below it.
    /// </summary>
    public void SetupWrapingLayout()
    {
        var rectTrans = (RectTransform) this.transform;
        var layoutElement = gameObject.AddComponent<LayoutElement>();
        layoutElement.minWidth = rectTrans.sizeDelta.x;
        layoutElement.minHeight = rectTrans.sizeDelta.y;
    }

    public void BindContainer(HelpTooltip tooltip)
    {
        _contanerTooltip = tooltip;
        // Passes the click on to the subscribers present at that moment; once OnDispose clears the
        // event, nothing is passed on.
        _contanerTooltip.OnOutsideClick += () =>
        {
            if (this.OnOutsideClick != null)
            {
                this.OnOutsideClick();
            }
        };
    }

    public void PlaceTooltip(RectTransform targetRect, Vector2 targetAnchorPosition, Vector2 offset, TooltipPlace tooltipPlace, TooltipPlace determinedTooltipPlace, bool mirrored)
	{
        // Uses the bound container, so BindContainer must have run first.
        TooltipPlaceHelper.PlaceTooltip(targetRect, targetAnchorPosition, offset, _contanerTooltip, tooltipPlace, determinedTooltipPlace, mirrored);
    }

    protected override void OnDispose()
    {
        OnOutsideClick = null;
        base.OnDispose();
    }

    protected IRewardsFactory CreateRewardsFactory(CommonRewardDef rewardDef)
    {
        return ViewModel.CreateRewardsFactory(rewardDef);
    }
}
