/*
 * Lets several owners dim or restyle one UI graphic at once without losing its own look. Each
 * owner holds at most one effect in a list. The first effect added records the graphic's colour
 * and material, and only the newest effect is applied, always worked out from that recorded
 * colour. Removing an effect falls back to the next newest, and removing the last one restores
 * what was recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Utils.GuiEffect
{
    public enum GuiEffectKind
    {
        Desaturate,
        Gray,
        CustomMaterial
    }

    /// <summary>
    /// Sits on a graphic that GuiEffect has touched: keeps its own colour and material and the
    /// effects laid over it by each owner, and shows the newest one.
    /// </summary>
    public class GuiEffectState : MonoBehaviour
    {
        private struct Effect
        {
            public object Owner;
            public GuiEffectKind Kind;
            public Material Material;
        }

        private const float GrayFactor = 0.5f;

        private readonly List<Effect> _effects = new List<Effect>();
        private Graphic _graphic;
        private Color _originalColor;
        private Material _originalMaterial;

        /// <summary>
        /// The colour brought back once every effect is gone; the live colour is not changed.
        /// </summary>
        public void SetOriginalColor(Color color)
        {
            // The value only lasts while effects are present: once the list is empty, the next Add
            // records the graphic's live colour over it.
            _originalColor = color;
        }

        public void Add(object owner, GuiEffectKind kind, Material material)
        {
            // With no Graphic on this object Add does nothing, and Remove then stays a no-op
            // because _graphic remains null.
            if (_graphic == null)
            {
                _graphic = GetComponent<Graphic>();
                if (_graphic == null)
                    return;
            }

            if (_effects.Count == 0)
            {
                _originalColor = _graphic.color;
                _originalMaterial = _graphic.material;
            }

            // Adding again for the same owner replaces its earlier effect and moves it to the end,
            // so it becomes the one shown.
            _effects.RemoveAll(e => Equals(e.Owner, owner));
            _effects.Add(new Effect {Owner = owner, Kind = kind, Material = material});
            Show();
        }

        public void Remove(object owner)
        {
            if (_graphic == null || _effects.RemoveAll(e => Equals(e.Owner, owner)) == 0)
                return;

            Show();
        }

        private void Show()
        {
            if (_effects.Count == 0)
            {
                _graphic.color = _originalColor;
                _graphic.material = _originalMaterial;
                return;
            }

            var effect = _effects[_effects.Count - 1];
            switch (effect.Kind)
            {
                case GuiEffectKind.Desaturate:
                    var grey = _originalColor.grayscale;
                    _graphic.color = new Color(grey, grey, grey, _originalColor.a);
                    // Desaturate keeps the recorded material unless the effect brings one of its
                    // own.
                    _graphic.material = effect.Material != null ? effect.Material : _originalMaterial;
                    break;
                case GuiEffectKind.Gray:
                    // Halves each colour channel and keeps alpha: (1, 0.6, 0.2, 1) becomes (0.5,
                    // 0.3, 0.1, 1).
                    _graphic.color = new Color(_originalColor.r * GrayFactor, _originalColor.g * GrayFactor, _originalColor.b * GrayFactor, _originalColor.a);
                    _graphic.material = _originalMaterial;
                    break;
                case GuiEffectKind.CustomMaterial:
                    _graphic.color = _originalColor;
                    _graphic.material = effect.Material;
                    break;
            }
        }
    }
}
