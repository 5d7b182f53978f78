/*
 * Sets the long search on a folder and on every folder below it. The folder list (root first, then
 * subfolders in ordinal order) and each folder's image list go to the input layer together,
 * followed by the trimmed name and a true status. A missing folder, or any exception while
 * reading, sets the status false and replaces the message text.
 */
using System;
using System.IO;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerLongSearch.
  /// Sets the search folder tree: the folder and all its subfolders,
  /// and the images of each folder.
  /// </summary>
  class abmInputLayerLongSearch
  {
    Input70 f;

    public abmInputLayerLongSearch(Input70 f1)
    {
      f=f1;
    }

    public void setLongSearchDir(string sDir1) 
    {
      if(sDir1==null || !Directory.Exists(sDir1.Trim())) {
        f.abmil.setLongSearchDirNameStatus(false);
        f.f.setText("Selected search folder does not exist!\n");
        return;
      }
      string sDir=sDir1.Trim();
      try {
        // AllDirectories reaches every depth, and a single exception here fails the whole search.
        string[] sSub=Directory.GetDirectories(sDir, "*", SearchOption.AllDirectories);
        Array.Sort(sSub, StringComparer.Ordinal);
        string[] sDirs=new string[sSub.Length+1];
        sDirs[0]=sDir;
        sSub.CopyTo(sDirs, 1);

        // sFiles[i] holds the images of sDirs[i], so the two arrays stay index-aligned; a folder
        // with no images gets an empty array.
        string[][] sFiles=new string[sDirs.Length][];
        for(int i=0; i<sDirs.Length; i++) {
          sFiles[i]=f.abmif.getImageFiles(sDirs[i]);
        }
        f.abmil.setLongSearchDirList(sDirs, sFiles);
      } catch (Exception ex) {
        f.abmil.setLongSearchDirNameStatus(false);
        f.f.setText("Cannot read search folder: "+ex.Message+"\n");
        return;
      }
      f.abmil.setLongSearchDirName(sDir);
      f.abmil.setLongSearchDirNameStatus(true);
    }
  }
}
