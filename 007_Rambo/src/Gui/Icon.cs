/*
 * Shows a sprite in an Image, with an optional spinner that is visible only while the image is
 * hidden. Load holds one resource loader at a time and hides the image. On callback it shows the
 * loaded sprite or, if that is null, a default looked up in the sprite map by the loader's
 * resource name. LoadImmediately sets the sprite through another path and shows the image only
 * when a sprite arrives. Dispose releases the held loader.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Controllers;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [Serializable]
    public class Icon : IDisposable
    {
        [SerializeField] private SpritesMap _defaultSprites;
        [SerializeField] private Image _iconImage;
        [SerializeField] private GameObject _spinner;

        private IResource<Sprite> _iconLoader;

        public Icon()
        {
        }

        private Sprite GetDefaultSprite()
        {
            return _defaultSprites != null && _iconLoader != null
                ? _defaultSprites.GetSprite(_iconLoader.ResourceName)
                : null;
        }

        private void OnIconLoaded(Sprite iconSprite)
        {
            if (_iconImage == null)
            {
                return;
            }

            _iconImage.type = Image.Type.Simple;
            _iconImage.preserveAspect = true;
            // GetDefaultSprite yields null when either the sprite map or the loader is missing.
            _iconImage.sprite = iconSprite ?? GetDefaultSprite();
            SetIconVisible(true);
        }

        private void SetIconVisible(bool visible)
        {
            if (_spinner != null)
            {
                _spinner.SetActive(!visible);
            }

            // Assumes _iconImage is set; only OnIconLoaded checks it first.
            _iconImage.gameObject.SetActive(visible);
        }

        private void DisposeLoader()
        {
            if (_iconLoader != null)
            {
                _iconLoader.Dispose();
            }

            _iconLoader = null;
        }

        public void SetDefaultSprites(SpritesMap sprites)
        {
            _defaultSprites = sprites;
        }

        public void Load(string resourceName)
        {
            // Releasing the previous loader first keeps at most one loader held. If storage
            // returns null, the image's visibility is left as it was.
            DisposeLoader();

            _iconLoader = ResourceStorage.Instance.Get<Sprite>(resourceName);
            if (_iconLoader == null)
            {
                return;
            }

            SetIconVisible(false);
            _iconLoader.GetAsset(OnIconLoaded);
        }

        public void LoadImmediately(string resourceName)
        {
            SetIconVisible(false);
            _iconImage.SetLoadableSprite(resourceName)
                .Then(sprite =>
                {
                    SetIconVisible(sprite != null);
                });
        }

        public void Dispose()
        {
            DisposeLoader();
        }

        public void SetMaterial(Material newMaterial)
        {
            if (_iconImage != null)
            {
                _iconImage.material = newMaterial;
            }
        }

        public void Desaturate(bool enable, object desaturateOwner, bool desaturateText = false)
        {
            GuiEffect.DesaturateEnable(enable, _iconImage.gameObject, desaturateOwner, desaturateText);
        }
    }
}
