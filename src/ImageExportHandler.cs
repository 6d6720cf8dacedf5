using System;
using System.IO;
using UnityEngine;

public class ImageExportHandler : SellaBex.UnityPersistentSingleton<ImageExportHandler>
{
    public void SaveImage()
    {
        ScreenCapture.CaptureScreenshot(Path.Combine(Application.persistentDataPath, "Artboard_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".png"));
    }
}
