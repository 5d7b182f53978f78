/*
 * Lists one folder's image files by comparing each file's extension, ignoring case, against a
 * fixed set, and returns them sorted by ordinal name.
 */
using System;
using System.IO;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerImageFormat.
  /// The image file formats the input layer takes from a folder.
  /// </summary>
  class abmInputLayerImageFormat
  {
    string[] imageFormat={".jpg", ".jpeg", ".gif", ".bmp", ".png", ".tif", ".tiff"};

    public abmInputLayerImageFormat()
    {
    }

    public bool isImageFile(string s) 
    {
      // Lower-casing lets ".JPG" match ".jpg". A name with no extension gives an empty extension,
      // which matches nothing.
      string ext=Path.GetExtension(s).ToLower();
      for(int i=0; i<imageFormat.Length; i++) {
        if(ext.CompareTo(imageFormat[i])==0) return true;
      }
      return false;
    }

    public string[] getImageFiles(string sDir) 
    {
      string[] sAll=Directory.GetFiles(sDir);
      // Ordinal sorting compares character codes, so the order does not depend on the culture
      // setting.
      Array.Sort(sAll, StringComparer.Ordinal);
      // Two passes: the first counts the matches, the second fills an array of exactly that size.
      int n=0;
      for(int i=0; i<sAll.Length; i++) {
        if(isImageFile(sAll[i])) n++;
      }
      string[] sTmp=new string[n];
      int k=0;
      for(int i=0; i<sAll.Length; i++) {
        if(isImageFile(sAll[i])) sTmp[k++]=sAll[i];
      }
      return(sTmp);
    }
  }
}
