using System;
using System.IO;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerTrain.
  /// Sets the key (train) image of the input layer.
  /// </summary>
  class abmInputLayerTrain
  {
    Input70 f;

    public abmInputLayerTrain(Input70 f1)
    {
      f=f1;
    }

    public void setKeySegment(string sKeySegment1) 
    {
      if(sKeySegment1==null || !File.Exists(sKeySegment1.Trim())) {
        f.abmil.setTrainFileNameStatus(false);
        f.f.setText("Selected key image does not exist!\n");
        return;
      }
      f.abmil.setTrainFileName(sKeySegment1.Trim());
      f.abmil.setTrainFileNameStatus(true);
    }
  }
}
