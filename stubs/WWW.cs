// Stand-in for Unity's WWW: reads a file:// URL at once and decodes the image for its size.
using SkiaSharp;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string error;
        public Texture2D texture;

        public WWW(string url)
        {
            try
            {
                var info = SKBitmap.DecodeBounds(File.ReadAllBytes(url.Substring("file://".Length)));
                texture = new Texture2D(info.Width, info.Height);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() => texture = null;
    }
}
