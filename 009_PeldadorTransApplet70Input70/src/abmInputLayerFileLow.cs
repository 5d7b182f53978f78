/*
 * Turns a text list file into blocks of entries, where a block is a run of non-blank lines ended
 * by a blank line or by the end of the file. The protected steps depend on each other in numbered
 * order: step6 loads the text and counts lines, step7 cuts it into lines and drops the text, step8
 * counts blocks, step9 sizes each block, step10 fills the blocks and drops the lines, step11
 * prints them and step12 trims entries and resolves relative ones. step8 only returns the block
 * count, so the caller has to store it in N before step9 and step10 use it. Every failure is
 * reported by setting the file input status false and appending a message, not by throwing.
 */
using System;
using System.IO;
using System.Text;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerFileLow.
  /// Reads a list file into blocks: the lines of a block are the non-blank
  /// lines between blank lines. Lines may end with LF or with CRLF.
  /// </summary>
  class abmInputLayerFileLow
  {
    Input70 f;
    /// <summary>
    /// While false, the line, block and count diagnostics of the steps are not written.
    /// </summary>
    bool canPrint=false;

    string sbFile; // string buffer
    internal int NLines; // = countLine()
    string[] lines; // string lines

    internal int N; // blocks
    int[] blockCount;
    internal string[][] blocks; // input blocks

    public abmInputLayerFileLow(Input70 f1)
    {
      f=f1;
    }

    // load the file into the string buffer and count its lines
    protected void step6_getContent(string sFileName) 
    {
      try {
        FileInfo fInfo=new FileInfo(sFileName);
        StreamReader tr=fInfo.OpenText();
        sbFile=tr.ReadToEnd();
        tr.Close();
        fInfo=null;
      } catch {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("Cannot read from file: "+sFileName+"\n");
        return;
      }

      // countLine returns 0 only for an empty file, since any character adds at least one line.
      NLines=countLine();
      if(NLines==0) {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("Number of lines is 0!\n");
      }
    }

    // a last line without "\n" counts too
    int countLine() 
    {
      int count=0;
      int n=sbFile.Length;
      for(int i=0; i<n; ++i) {
        if(sbFile[i]=='\n') count++;
      }
      // A trailing fragment without "\n" adds one line: "a\nb" counts 1 + 1 = 2, and "a\nb\n" also
      // counts 2.
      if(n>0 && sbFile[n-1]!='\n') count++;
      if(canPrint) {
        f.f.appendText("Character = "+n+"\n");
        f.f.appendText("Lines = "+count+"\n");
      }
      return count;
    }

    // string buffer to string lines; "\r" before "\n" is dropped
    protected void step7_AssignLine(string sFileName, int NumOfLine) 
    {
      int i=0; // position in sline
      int j=0, k=0; // sbuilder & lines
      char[] sline;
      try {
        lines=null;
        lines=new string[NumOfLine];
        // One line is gathered in this fixed buffer, so a line longer than 10000 characters lands
        // in the catch below.
        sline=new char[10000];
        while((j<sbFile.Length) && (k<NumOfLine)) {
          if(sbFile[j]!='\n') {
            // Every '\r' in a line is skipped, not only one just before '\n', so CRLF and LF files
            // give the same lines.
            if(sbFile[j]!='\r') sline[i++]=sbFile[j];
          } else {
            lines[k]=new string(sline, 0, i);
            k++;
            i=0;
          }
          j++;
        }
        // Stores the last line when the text does not end in "\n": for "a\nb" the loop stores "a"
        // with k=1, then "b" is stored here; with a final "\n", k already equals NumOfLine and
        // nothing is added.
        if(k<NumOfLine) {
          lines[k]=new string(sline, 0, i);
        }
        sline=null;
        sbFile=null;
      } catch {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("abmInputLayerFileLow.assignLine: Array Index Out Of Bounds\n"+
          " j = "+k+" i = "+i+"\n");
      }
    }

    bool isBlank(string s) 
    {
      if(s==null) return true;
      s=s.Trim();
      if(s.CompareTo("")==0) return true;
      if(s.Length==0) return true;
      return false;
    }

    // # of blocks
    protected int step8_readN() 
    {
      // State 0 means between blocks and state 1 inside one; a block is counted on each change
      // from a blank to a non-blank line, so "a","b","","","c" gives 2.
      int state=0;
      int numBlock=0;
      try {
        for(int i=0; i<lines.Length; i++) {
          switch(state) {
            case 0:
              if(isBlank(lines[i])) {
                state=0;
              } else {
                numBlock++;
                state=1;
              }
              break;
            case 1:
              if(isBlank(lines[i])) {
                state=0;
              } else {
                state=1;
              }
              break;
          }
        }
        if(canPrint) f.f.appendText("Blocks = "+numBlock+"\n");
      } catch {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("abmInputLayerFileLow, Read N: Array Index Out Of Bounds\n");
        return 0;
      }
      if(numBlock==0) {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("Number of blocks is 0!\n");
      }
      return(numBlock);
    }

    protected void step9_getBlockCount() 
    {
      int sizeCount=0;
      // Starting at 1 keeps leading blank lines from closing an empty block, and repeated blank
      // lines close a block only once.
      int numBlank=1;
      int k=0;
      try {
        blockCount=new int[N];
        for(int i=0; i<lines.Length; i++) {
          if(!isBlank(lines[i])) {
            sizeCount++;
            numBlank=0;
          } else if(numBlank==0) {
            numBlank=1;
            blockCount[k]=sizeCount;
            if(canPrint) f.f.appendText(""+k+". "+blockCount[k]+"\n");
            k++;
            sizeCount=0;
          }
        }
        // read until the last
        if((lines.Length>0) && (numBlank==0)) {
          blockCount[k]=sizeCount;
          if(canPrint) f.f.appendText(""+k+". "+blockCount[k]+"\n");
        }
      } catch {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("abmInputLayerFileLow, count blocks: Array Index Out Of Bounds\n");
      }
    }

    protected void step10_getBlock() 
    {
      int numBlank; // control another block
      int k=0;
      try {
        // Each block is sized from blockCount, so step9 must have run with the same N and lines.
        blocks=new string[N][];
        int i;
        for(i=0; i<N; ++i) {
          blocks[i]=new string[blockCount[i]];
        }
        numBlank=1;
        k=0;
        i=0; // position in the block
        for(int j=0; j<lines.Length; ++j) {
          if(!isBlank(lines[j])) {
            blocks[k][i]=lines[j];
            i++;
            numBlank=0;
          } else if(numBlank==0) {
            numBlank=1;
            i=0;
            k++;
          }
          // Lines are released as they are copied, so the line array cannot be read again after
          // this step.
          lines[j]=null;
        }
        if(canPrint) f.f.appendText("N = "+N+"\n");
      } catch {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("abmInputLayerFileLow, read blocks: Array Index Out Of Bounds\n");
      }
    }

    protected void step11_print() 
    {
      int sum=0;
      StringBuilder s1=new StringBuilder();
      try {
        s1.Append("Number of blocks = "+N+"\n");
        for(int i=0; i<N; ++i) {
          s1.Append("Block "+i+". Length = "+blockCount[i]+"\n");
          for(int j=0; j<blockCount[i]; ++j) {
            s1.Append(blocks[i][j]+"\n");
          }
          s1.Append("\n");
          sum+=blockCount[i];
        }
        s1.Append("Number of lines = "+sum+"\n");
        f.f.appendText(s1.ToString());
      } catch {
        f.f.appendText("abmInputLayerFileLow, print: Array Index Out Of Bounds\n");
      }
    }

    // each entry trimmed, a leading ".\" made absolute with the current folder
    protected void step12_Restructure() 
    {
      try {
        for(int i=0; i<N; ++i) {
          for(int j=0; j<blocks[i].Length; ++j) {
            string s=blocks[i][j].Trim();
            // Only a leading ".\" or "./"-style prefix is resolved, and it is resolved against the
            // process's current folder at the time of the call; the two characters are cut off
            // before Path.Combine.
            if(s.StartsWith(".\\") || s.StartsWith("."+Path.DirectorySeparatorChar)) {
              s=Path.Combine(Directory.GetCurrentDirectory(), s.Substring(2));
            }
            blocks[i][j]=s;
          }
        }
      } catch {
        f.abmil.setFileInputNameStatus(false);
        f.f.appendText("abmInputLayerFileLow, restructure: Array Index Out Of Bounds\n");
      }
    }
  }
}
