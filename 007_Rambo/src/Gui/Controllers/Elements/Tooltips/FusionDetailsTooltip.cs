/*
 * Stacks a header text, then one element per fusion level, then a footer text, in instantiation
 * order. Example: count 2 adds "fusion I" and "fusion II" with indices 0 and 1; count 0 leaves
 * only header and footer.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class FusionDetailsTooltip : HelpTooltipContentBase
    {
        [SerializeField] private GameObject _textPrefab;
        [SerializeField] private GameObject _fusionItemPrefab;
        public void Init(int count)
        {
            var headTextObj = _textPrefab.InstantiateInParent(transform);
            headTextObj.GetComponentInChildren<Text>().text = "tooltip_hero_fusion_top".Localize();
            for (int i = 0; i < count; i++)
            {
                var fusionElement = _fusionItemPrefab.InstantiateInParent<FusionDetailsElement>(transform);
                fusionElement.Init("fusion".Localize() + " " + Formatter.ToRoman(i+1), i, count);
            }
            
            var bottomTextObj = _textPrefab.InstantiateInParent(transform);
            bottomTextObj.GetComponentInChildren<Text>().text = "tooltip_hero_fusion_bottom".Localize();
            
            
        }
    }
}
