// Stand-in for the NativeToolkit plugin: there is no renderer, so the saved screenshot is a blank frame.
using SkiaSharp;
using UnityEngine;

public static class NativeToolkit
{
    public static void SaveScreenshot(string fileName, string albumName, string fileType, Rect screenArea)
    {
        var album = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(album);
        var frame = screenArea.width == 0 ? new Rect(0, 0, Screen.width, Screen.height) : screenArea;
        using var bitmap = new SKBitmap((int)frame.width, (int)frame.height);
        bitmap.Erase(SKColors.White);
        using var data = bitmap.Encode(Enum.Parse<SKEncodedImageFormat>(fileType, true), 90);
        File.WriteAllBytes(Path.Combine(album, fileName + DateTime.Now.Ticks + "." + fileType), data.ToArray());
    }
}
