/*
 * Copies text between numbered text files in the software directory and the shared text, filter
 * and template state of the BatchLayer passed to the constructor. Each save method builds the text
 * to write, converts it to CRLF line endings where needed, picks a file name from a slot number
 * and writes only if that file already exists. Each load method picks a file the same way, reads
 * it whole with readToEnd and puts the text into the shared text or into the sw, asw or tp fields.
 * Slots of 100 or more are read from an example subfolder instead. Template and a1 saves first
 * load their source into tp and clear it after writing.
 */
using System.Text;
using System.IO; 

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Save and read from file.
  	/// </summary>

	internal class BatchLayerFile
	{
	/// <summary>
	/// Supplies the shared text, the software directory, the file writer and the filter serializer
	/// used by every method here.
	/// </summary>
	private BatchLayer abmb;

 	private bool canPrint;

  	/// <summary>
  	/// sw and asw receive the raw text of the last BioFilter and Neural Filter files loaded, and
  	/// the matching status flag is set to true on each successful load.
  	/// </summary>
  	internal bool swStatus,sw2Status;
  	internal bool aswStatus,asw2Status;
  	private bool tpStatus;
  	internal string sw="",sw2="";
  	internal string asw="",asw2="";
  	/// <summary>
  	/// Holds text read by the template or a1 loaders until the matching save writes it out and sets
  	/// it back to null.
  	/// </summary>
  	private string tp="";


    public BatchLayerFile(BatchLayer abmb1) 
    {
       abmb = abmb1;
    }

    /// <summary>
    /// Slots 1 to 5 select abm70.txt or abm70_N.txt, and any other value falls back to abm70.txt.
    /// For example, 3 gives softwareDir + "abm70_3.txt". A missing file is reported and false is
    /// returned, so a save only overwrites a file that already exists.
    /// </summary>
    internal bool Com_recSave(int iB_file)
    {
       	string s = abmb.getText();
   		s = getTextFileString(s);
       
       
        string sFilename = "";
       	if(iB_file == 1) sFilename = "abm70.txt";
       	else if(iB_file == 2) sFilename = "abm70_2.txt";
   	   	else if(iB_file == 3) sFilename = "abm70_3.txt";
       	else if(iB_file == 4) sFilename = "abm70_4.txt";
   	   	else if(iB_file == 5) sFilename = "abm70_5.txt";
       	else sFilename = "abm70.txt";
       	// The directory is joined to the name with no separator added.
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "!\n");
           return false;
       	}
       	
       	return abmb.abmbilFile.save(sFilename,s);
    }
    
    internal bool Com_recSaveSW(int iB_file)
    {
       	string s = abmb.abmbsw.getSWText();
		s = getTextFileString(s);
    
        string sFilename = "";
       	if(iB_file == 1) sFilename = "bf70.txt";
   	   	else if(iB_file == 2) sFilename = "bf70_2.txt";
   	   	else if(iB_file == 3) sFilename = "bf70_3.txt";
   	   	else if(iB_file == 4) sFilename = "bf70_4.txt";
   	   	else if(iB_file == 5) sFilename = "bf70_5.txt";
       	else sFilename = "bf70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "!\n");
           return false;
       	}
       	return abmb.abmbilFile.save(sFilename,s);
    }
    /// <summary>
    /// getASWText returns null when the training data cannot be read, and the save stops here with
    /// a message.
    /// </summary>
    internal bool Com_recSaveASW(int iB_file)
    {
       	string s = abmb.abmbsw.getASWText();
		if(s == null)
		{
   			abmb.appendText("Neural Filter Save Fails!\n");
 			return false;
		}
		s = getTextFileString(s);
    
        string sFilename = "";
       	if(iB_file == 1) sFilename = "nf70.txt";
   	   	else if(iB_file == 2) sFilename = "nf70_2.txt";
   	   	else if(iB_file == 3) sFilename = "nf70_3.txt";
   	   	else if(iB_file == 4) sFilename = "nf70_4.txt";
   	   	else if(iB_file == 5) sFilename = "nf70_5.txt";
       	else sFilename = "nf70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "!\n");
           return false;
       	}
       	return abmb.abmbilFile.save(sFilename,s);
    }
    
   /// <summary>
   /// Each lone '\n' becomes "\r\n", and every other character is copied unchanged, so "a\nb"
   /// becomes "a\r\nb". A '\r' that is already present is kept, which turns "\r\n" into "\r\r\n". A
   /// null argument throws.
   /// </summary>
   internal string getTextFileString(string s)
	{
 // '\n' is not '\r\n'
		StringBuilder sb = new StringBuilder();
	 	for(int i=0;i<s.Length;i++)
	 	{
	 		if(s[i] != '\n') sb.Append(s[i]);
 			else
 			{
 				sb.Append('\r');
 				sb.Append('\n');
 			}
 		}
 		return sb.ToString();
	}
   /// <summary>
   /// Copies a1.txt into the chosen template slot: Com_recLoadA1 ignores the slot and reads a1.txt
   /// into tp, and then tp is written to tp70.txt or tp70_N.txt. The text is written as read,
   /// without line-ending conversion.
   /// </summary>
   internal bool Com_recSaveTemplate(int iB_file)
    {
        bool b = Com_recLoadA1(iB_file);
 		if(!b) return false;
       	string s = tp;
       
       	string sFilename = "";
       	if(iB_file == 1) sFilename = "tp70.txt";
   	   	else if(iB_file == 2) sFilename = "tp70_2.txt";
   	   	else if(iB_file == 3) sFilename = "tp70_3.txt";
   	   	else if(iB_file == 4) sFilename = "tp70_4.txt";
   	   	else if(iB_file == 5) sFilename = "tp70_5.txt";
       	else sFilename = "tp70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       	}
       	b = abmb.abmbilFile.save(sFilename,s);
       	s = null;
		tp = null;
       	return b;
    }
   private bool Com_recSaveA1_old(int iB_file)
    {
 		return true;
    }
    /// <summary>
    /// Works in the opposite direction: the chosen template slot, or an example template for 100 or
    /// more, is loaded into tp and written to a1.txt.
    /// </summary>
    internal bool Com_recSaveA1(int iB_file)
    {
		bool b = Com_recLoadTemplate(iB_file);
 		if(!b) return false;
       	string s = tp;
       
       	string sFilename = abmb.a.softwareDir + "a1.txt";
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file\n");
           return false;
       	}
       	abmb.abmbilFile.save(sFilename,s);
       	s = null;
		tp = null;
       	return true;
    }

    /// <summary>
    /// Slots 100 and above are handed to Com_recLoadEx before any name mapping is done.
    /// </summary>
    public bool Com_recLoad(int iB_file)
    {
       if(iB_file >= 100) return Com_recLoadEx(iB_file);
       string sFilename = "";
       	if(iB_file == 1) sFilename = "abm70.txt";
       	else if(iB_file == 2) sFilename = "abm70_2.txt";
   	   	else if(iB_file == 3) sFilename = "abm70_3.txt";
       	else if(iB_file == 4) sFilename = "abm70_4.txt";
   	   	else if(iB_file == 5) sFilename = "abm70_5.txt";
       	else sFilename = "abm70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       	}
       	// This replaces the whole shared text rather than appending to it.
       	abmb.setText(readToEnd(sFilename));
       	return true;
    }
    public bool Com_recLoadSW(int iB_file)
    {
       if(iB_file >= 100) return Com_recLoadSWEx(iB_file);
       string sFilename = "";
       	if(iB_file == 1) sFilename = "bf70.txt";
   	   	else if(iB_file == 2) sFilename = "bf70_2.txt";
       	else if(iB_file == 3) sFilename = "bf70_3.txt";
       	else if(iB_file == 4) sFilename = "bf70_4.txt";
   	   	else if(iB_file == 5) sFilename = "bf70_5.txt";
       	else if(iB_file == 501) sFilename = "bf70_501.txt";
       	else sFilename = "bf70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       	}

       	// The file text is only stored here; parsing it is left to whatever code reads sw.
       	sw = readToEnd(sFilename);
       	swStatus = true;
       	abmb.appendText("BioFilter opened!\n");
       	return true;
    }
    public bool Com_recLoadASW(int iB_file)
    {
       if(iB_file >= 100) return Com_recLoadASWEx(iB_file);
       string sFilename = "";
       	if(iB_file == 1) sFilename = "nf70.txt";
   	   	else if(iB_file == 2) sFilename = "nf70_2.txt";
       	else if(iB_file == 3) sFilename = "nf70_3.txt";
       	else if(iB_file == 4) sFilename = "nf70_4.txt";
   	   	else if(iB_file == 5) sFilename = "nf70_5.txt";
       	else if(iB_file == 501) sFilename = "nf70_501.txt";
       	else sFilename = "nf70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       	}

       	asw = readToEnd(sFilename);
       	aswStatus = true;
       	abmb.appendText("Neural Filter opened!\n");
       	return true;
    }
    /// <summary>
    /// The slot argument is not used, and the file is always a1.txt.
    /// </summary>
    public bool Com_recLoadA1(int iB_file)
    {
       string sFilename = abmb.a.softwareDir + "a1.txt";
       if(!System.IO.File.Exists(sFilename))
       {
          abmb.appendText("Cannot find file!\n");
          return false;
       }

       tp = readToEnd(sFilename);
       tpStatus = true;
       return true;
    }
    public bool Com_recLoadTemplate(int iB_file)
    {
       if(iB_file >= 100) return Com_recLoadTemplateEx(iB_file);
       string sFilename = "";
       	if(iB_file == 1) sFilename = "tp70.txt";
   	   	else if(iB_file == 2) sFilename = "tp70_2.txt";
       	else if(iB_file == 3) sFilename = "tp70_3.txt";
       	else if(iB_file == 4) sFilename = "tp70_4.txt";
   	   	else if(iB_file == 5) sFilename = "tp70_5.txt";
       	else sFilename = "tp70.txt";
       	sFilename = abmb.a.softwareDir + sFilename;
       	if(!System.IO.File.Exists(sFilename))
       	{
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       	}

       	tp = readToEnd(sFilename);
       	tpStatus = true;
       	return true;
    }
// for example
    public bool Com_recLoadEx(int iB_file)
    {
       string sFilename = "example" + Path.DirectorySeparatorChar + "abm70_" + iB_file + ".txt";
       sFilename = abmb.a.softwareDir + sFilename;
       if(!System.IO.File.Exists(sFilename))
       {
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       }
       abmb.setText(readToEnd(sFilename));
       return true;
    }
    public bool Com_recLoadSWEx(int iB_file)
    {
       	string sFilename = "example" + Path.DirectorySeparatorChar + "bf70_" + iB_file + ".txt";
       	sFilename = abmb.a.softwareDir + sFilename;
 		if(!System.IO.File.Exists(sFilename))
       	{
          	abmb.appendText("Cannot find file!\n");
           	return false;
       	}

       	sw = readToEnd(sFilename);
       	swStatus = true;
       	abmb.appendText("BioFilter opened!\n");
       	return true;
    }
    public bool Com_recLoadASWEx(int iB_file)
    {
       string sFilename = "example" + Path.DirectorySeparatorChar + "nf70_" + iB_file + ".txt";
       sFilename = abmb.a.softwareDir + sFilename;
       if(!System.IO.File.Exists(sFilename))
       {
          abmb.appendText("Cannot find file: " + sFilename + "!\n");
           return false;
       }

       asw = readToEnd(sFilename);
       aswStatus = true;
       abmb.appendText("Neural Filter opened!\n");
       return true;
    }
    public bool Com_recLoadTemplateEx(int iB_file)
    {
       string sFilename = "example" + Path.DirectorySeparatorChar + "tp70_" + iB_file + ".txt";
       sFilename = abmb.a.softwareDir + sFilename;
       if(!System.IO.File.Exists(sFilename))
       {
          abmb.appendText("Cannot find file: " + sFilename + "\n");
           return false;
       }

       tp = readToEnd(sFilename);
       tpStatus = true;
       return true;
    }
    #region miscellaneous
    /// <summary>
    /// A missing file or a read error is reported through appendText and gives null instead of
    /// text, so callers that store the result may store null.
    /// </summary>
    public string readToEnd(string sFileName)
    {
 		if(!System.IO.File.Exists(sFileName))
       	{
          abmb.appendText("Cannot find file: " + sFileName + "\n");
           return null;
       	}
		FileInfo fi = new FileInfo(sFileName);
		// Opening happens outside the try, so an exception raised while opening reaches the caller
		// instead of producing null.
		StreamReader sr = fi.OpenText();
		string s;
		try {
			s = sr.ReadToEnd();
			sr.Close();
			fi = null;
		}
		catch {
          	abmb.appendText("Cannot read from file: " + sFileName + "\n");
           	return null;
		}
		return s;
	}
    #endregion miscellaneous
        }
}
