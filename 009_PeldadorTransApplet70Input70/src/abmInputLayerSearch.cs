/*
 * Sets the search folder. Its image files, in ordinal order, go to the input layer, followed by
 * the trimmed name and a true status. A missing folder or a read error sets the status false and
 * replaces the message text.
 */
using System;
using System.IO;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerSearch.
  /// Sets the search folder and lists its images.
  /// </summary>
  class abmInputLayerSearch
  {
    Input70 f;

    public abmInputLayerSearch(Input70 f1)
    {
      f=f1;
    }

    public void setSearchDir(string sDir1) 
    {
      if(sDir1==null || !Directory.Exists(sDir1.Trim())) {
        f.abmil.setSearchDirNameStatus(false);
        f.f.setText("Selected search folder does not exist!\n");
        return;
      }
      // Both the existence check and the stored name use the trimmed path.
      string sDir=sDir1.Trim();
      try {
        f.abmil.setSeachDirList(f.abmif.getImageFiles(sDir));
      } catch (Exception ex) {
        f.abmil.setSearchDirNameStatus(false);
        f.f.setText("Cannot read search folder: "+ex.Message+"\n");
        return;
      }
      f.abmil.setSearchDirName(sDir);
      f.abmil.setSearchDirNameStatus(true);
    }
  }
}
