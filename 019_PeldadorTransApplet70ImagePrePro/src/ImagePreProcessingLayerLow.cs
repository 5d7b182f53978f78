/*
 * Extends the settings class with protected storage for a preprocessed bitmap and a status flag,
 * starting as null and false.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Peldador.TransApplet70.ImageProcessing70;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
internal class ImagePreProcessingLayerLow : ImagePreProcessingData
{
protected Bitmap bPreProcessingImg = null;
protected bool preProcessingStatus = false;

public ImagePreProcessingLayerLow(ImagePreProcessing70 a1)
 : base(a1)
{}
}
}
