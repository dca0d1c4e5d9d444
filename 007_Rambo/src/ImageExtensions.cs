using System.Collections;
using Elravan.Common.Resources;
using Elravan.Resources;
using RSG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sprites loaded into images on demand: by resource name from the resource storage, or a
/// picture from a URL. A new load, or StopIconLoading, drops the one still running on the image.
/// </summary>
public static class ImageExtensions
{
    /// <summary>
    /// Keeps the load running for its image, so that it can be stopped.
    /// </summary>
    private class IconLoading : MonoBehaviour
    {
        public IResource<Sprite> Loader;
        public Coroutine Download;

        public void Stop()
        {
            if (Loader != null)
                Loader.Dispose();
            Loader = null;

            if (Download != null)
                StopCoroutine(Download);
            Download = null;
        }

        private void OnDestroy()
        {
            Stop();
        }
    }

    /// <summary>
    /// The promise resolves with the sprite once it is set; a missing sprite resolves with null
    /// and leaves the image as it was.
    /// </summary>
    public static IPromise<Sprite> SetLoadableSprite(this Image image, string spriteName)
    {
        var promise = new Promise<Sprite>();
        var loading = image.gameObject.EnsureComponent<IconLoading>();
        loading.Stop();

        var loader = ResourceStorage.Instance.Get<Sprite>(spriteName);
        if (loader == null)
        {
            promise.Resolve(null);
            return promise;
        }

        loading.Loader = loader;
        loader.GetAsset(sprite =>
        {
            if (image != null && sprite != null)
                image.sprite = sprite;
            promise.Resolve(sprite);
        });
        return promise;
    }

    public static void StopIconLoading(this Image image)
    {
        var loading = image.GetComponent<IconLoading>();
        if (loading != null)
            loading.Stop();
    }

    /// <summary>
    /// Downloads the picture at the URL (a player's avatar) and shows it in the image.
    /// </summary>
    public static void LoadIcon(this Image image, string url)
    {
        var loading = image.gameObject.EnsureComponent<IconLoading>();
        loading.Stop();
        if (string.IsNullOrEmpty(url))
            return;

        loading.Download = loading.StartCoroutine(Download(image, url));
    }

    private static IEnumerator Download(Image image, string url)
    {
        using (var www = new WWW(url))
        {
            yield return www;

            if (!string.IsNullOrEmpty(www.error) || image == null)
                yield break;

            var texture = new Texture2D(2, 2);
            if (!texture.LoadImage(www.bytes))
                yield break;

            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
