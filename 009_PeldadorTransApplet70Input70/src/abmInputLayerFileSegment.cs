/*
 * Turns the blocks that the base reader loaded into parallel arrays, one entry per line, holding
 * path, name, ID and rectangle. Each line goes through pathNameIDXYWH, and the absolute paths are
 * then handed to the input layer as its file list. The method works only when base.setFileInput
 * leaves the name status true, and it takes N and blocks from the base. A line that fails to parse
 * sets the status false, logs the line and stops, so the arrays stay partly filled and no file
 * list is set.
 */
using System;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerFileSegment.
  /// Reads a segment list file: blocks of lines "path\tID\tx\ty\tw\th",
  /// each line parsed by pathNameIDXYWH.
  /// </summary>
  class abmInputLayerFileSegment : abmInputLayerFile 
  {
    Input70 f;

    /// <summary>
    /// Each of these arrays is indexed [block][line], and each inner array is as long as its block
    /// in blocks.
    /// </summary>
    internal string[][] blocksPath;
    internal string[][] blocksName;
    internal string[][] blocksID;
    internal int[][] blocksX;
    internal int[][] blocksY;
    internal int[][] blocksW;
    internal int[][] blocksH;

    public abmInputLayerFileSegment(Input70 f1):base (f1)
    {
      f=f1;
    }

    /// <summary>
    /// Because of "new", this hides the base method: a call made through an abmInputLayerFile
    /// reference runs only the base reader and fills none of these arrays.
    /// </summary>
    public new void setFileInput(string sKeySegment1) 
    {
      base.setFileInput(sKeySegment1);
      if(!f.abmil.getFileInputNameStatus()) {
        return ;
      }

      string[][] blocksAbsolutePath=new string[N][];
      blocksPath=new string[N][];
      blocksName=new string[N][];
      blocksID=new string[N][];
      blocksX=new int[N][];
      blocksY=new int[N][];
      blocksW=new int[N][];
      blocksH=new int[N][];

      // One parser serves every line, and each getter returns a field of the line most recently
      // given to setData.
      pathNameIDXYWH p=new pathNameIDXYWH();
      for(int i=0; i<N; i++) {
        int n=blocks[i].Length;
        blocksAbsolutePath[i]=new string[n];
        blocksPath[i]=new string[n];
        blocksName[i]=new string[n];
        blocksID[i]=new string[n];
        blocksX[i]=new int[n];
        blocksY[i]=new int[n];
        blocksW[i]=new int[n];
        blocksH[i]=new int[n];
        for(int j=0; j<n; j++) {
          if(!p.setData(blocks[i][j])) {
            f.abmil.setFileInputNameStatus(false);
            f.f.appendText("Invalid segment line (path, ID, x, y, w, h): "+blocks[i][j]+"\n");
            return ;
          }
          blocksAbsolutePath[i][j]=p.getAbsolutePath();
          blocksPath[i][j]=p.getPath();
          blocksName[i][j]=p.getName();
          blocksID[i][j]=p.getID();
          blocksX[i][j]=p.geX();
          blocksY[i][j]=p.getY();
          blocksW[i][j]=p.getW();
          blocksH[i][j]=p.getH();
        }
      }
      // Only the absolute paths go to the input layer; the other arrays stay here for callers that
      // read them directly.
      f.abmil.setFileInputList(blocksAbsolutePath);
    }
  }
}
