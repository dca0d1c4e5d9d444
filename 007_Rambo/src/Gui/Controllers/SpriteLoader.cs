using System;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Loads a picture from a URL (a player's avatar) into an image; disposing it stops a download
    /// still running, so a reused image does not get an old picture.
    /// </summary>
    public class SpriteLoader : IDisposable
    {
        private readonly Image _image;
        private readonly string _url;

        private SpriteLoader(Image image, string url)
        {
            _image = image;
            _url = url;
        }

        public static SpriteLoader Create(Image image, string url)
        {
            return new SpriteLoader(image, url);
        }

        public void Load()
        {
            _image.LoadIcon(_url);
        }

        public void Dispose()
        {
            if (_image != null)
            {
                _image.StopIconLoading();
            }
        }
    }
}
