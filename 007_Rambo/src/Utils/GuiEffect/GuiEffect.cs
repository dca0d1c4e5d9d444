using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Utils.GuiEffect
{
    /// <summary>
    /// Visual states laid over the graphics of a GUI object: desaturated, greyed out or drawn with a
    /// custom material. Each effect is kept under its owner, so owners can add and reset their own
    /// effects on a shared object without undoing each other's; the last one added shows.
    /// </summary>
    public static class GuiEffect
    {
        private const string DesaturateMaterialPath = "Materials/Desaturate";

        private static Material _desaturateMaterial;

        private static Material DesaturateMaterial
        {
            get { return _desaturateMaterial ?? (_desaturateMaterial = Resources.Load<Material>(DesaturateMaterialPath)); }
        }

        /// <summary>
        /// Texts are desaturated unless desaturateText is false; raw images only with withImage.
        /// A null owner stands for the object itself.
        /// </summary>
        public static void Desaturate(this GameObject target, object owner = null, bool desaturateText = true, Material material = null, bool withImage = false)
        {
            Apply(target, owner, GuiEffectKind.Desaturate, material ?? DesaturateMaterial, desaturateText, withImage);
        }

        public static void DesaturateEnable(bool enable, GameObject target, object owner, bool desaturateText = true, Material material = null, bool withImage = false)
        {
            if (enable)
                Desaturate(target, owner, desaturateText, material, withImage);
            else
                Reset(target, owner);
        }

        /// <summary>
        /// Dims the graphics to half their brightness, keeping their material.
        /// </summary>
        public static void GrayEffect(this GameObject target, object owner = null)
        {
            Apply(target, owner, GuiEffectKind.Gray, null, true, true);
        }

        public static void SetCustomMaterial(this GameObject target, object owner, Material material, bool withText = false)
        {
            Apply(target, owner, GuiEffectKind.CustomMaterial, material, withText, true);
        }

        /// <summary>
        /// Takes away the owner's effects from the object and its children.
        /// </summary>
        public static void Reset(this GameObject target, object owner = null)
        {
            if (target == null)
                return;

            var key = owner ?? target;
            foreach (var state in target.GetComponentsInChildren<GuiEffectState>(true))
                state.Remove(key);
        }

        /// <summary>
        /// Moves the rect to the anchored position over the duration, then calls back. The caller
        /// runs it as a coroutine.
        /// </summary>
        public static IEnumerator AnimateSlide(RectTransform target, Vector2 to, float duration, Action onComplete = null)
        {
            var from = target.anchoredPosition;
            var elapsed = 0f;
            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                target.anchoredPosition = Vector2.Lerp(from, to, Mathf.Clamp01(elapsed / duration));
                yield return null;
            }

            target.anchoredPosition = to;
            if (onComplete != null)
                onComplete();
        }

        private static void Apply(GameObject target, object owner, GuiEffectKind kind, Material material, bool withText, bool withImage)
        {
            if (target == null)
                return;

            var key = owner ?? target;
            foreach (var graphic in target.GetComponentsInChildren<Graphic>(true))
            {
                if (!withText && graphic is Text)
                    continue;
                if (!withImage && graphic is RawImage)
                    continue;

                graphic.gameObject.EnsureComponent<GuiEffectState>().Add(key, kind, material);
            }
        }
    }
}
