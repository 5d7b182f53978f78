/*
 * Validates and loads an image list file named by the caller, running numbered steps in a fixed
 * order. Each step may clear the file-input status flag held in f.abmil, and setFileInput checks
 * that flag after most steps, stopping at the first failure. The steps from step6 onward, and the
 * NLines, N and blocks state they share, come from the base class. When every step succeeds, the
 * status is set to true and blocks becomes abmil's file input list.
 */
using System;
using System.IO;
using System.Data.OleDb;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerFile.
  /// </summary>
  class abmInputLayerFile : abmInputLayerFileLow 
  {
    Input70 f;

    public abmInputLayerFile(Input70 f1):base (f1)
    {
      f=f1;
    }

    /// <summary>
    /// The status is set to true and the read pointer reset to 0 before validation, so each call
    /// starts fresh. Trace: "  .\list.txt " is trimmed to ".\list.txt", passes step2, and step3
    /// turns it into the current directory combined with "list.txt".
    /// </summary>
    public void setFileInput(string sKeySegment1) 
    {
      f.abmil.setFileInputNameStatus(true);
      f.abmil.setFileInputPointer(0);

      string sKeySegment=(sKeySegment1==null)?null:sKeySegment1.Trim();
      step2(sKeySegment);
      if(!f.abmil.getFileInputNameStatus()) return;

      sKeySegment=step3(sKeySegment);

      step4(sKeySegment);
      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      step5(sKeySegment);

      step6_getContent(sKeySegment);
      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      step7_AssignLine(sKeySegment,NLines);
      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      N=step8_readN();

      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      step9_getBlockCount(); 
      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      step10_getBlock();

      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      step12_Restructure();

      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      step11_print();
      step11_print();

      f.abmil.setFileInputNameStatus(true);
      f.abmil.setFileInputList(blocks);
    }

    /// <summary>
    /// Rejects null, empty and blank-looking input and the literal "nullnull". It only clears the
    /// status flag, and the caller acts on the flag.
    /// </summary>
    void step2(string sKeySegment1) 
    {
      if(sKeySegment1==null) {
        f.abmil.setFileInputNameStatus(false);
        f.f.setText("Selected input file does not exist!\n");
        return;
      }

      if(sKeySegment1.CompareTo("")==0 || 
        sKeySegment1.CompareTo(" ")==0 || 
        sKeySegment1.CompareTo("  ")==0 || 
        sKeySegment1.CompareTo("nullnull")==0 ||
        sKeySegment1.Length==0 
        ) {
        f.abmil.setFileInputNameStatus(false);
        f.f.setText("Selected input file does not exist!\n");
      }
    }


    /// <summary>
    /// Replaces a leading ".\" (or "." plus the platform separator) with the current directory, for
    /// example ".\a.txt" in C:\data gives C:\data\a.txt. Strings shorter than two characters are
    /// returned unchanged.
    /// </summary>
    string step3(string sKeySegment1)
    {
      string sTmp=sKeySegment1;
      if(sTmp.Length<2) return(sTmp);

      string s=sTmp.Substring(0,2);
      string s1=sTmp.Substring(2,sTmp.Length-2);
      if(s.CompareTo(".\\")==0 || s.CompareTo("."+Path.DirectorySeparatorChar)==0) {
        string pDir=System.IO.Directory.GetCurrentDirectory();
        return(Path.Combine(pDir,s1));
      } else {
        return sKeySegment1; 
      }

    }

    /// <summary>
    /// File.Exists is false for directories, so a folder name fails here as well.
    /// </summary>
    void step4(string sTmp) 
    {
      if((System.IO.File.Exists(sTmp))==false) {
        f.abmil.setFileInputNameStatus(false);
        f.f.setText("Selected input file does not exist!\n");
      }
    }

    void step5(string sTmp) 
    {
      f.abmil.setFileInputName(sTmp);
      f.abmil.setFileInputNameStatus(true);
      f.f.setText("Set input file.\n");
    }

  }
}
