using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageSignature70;


namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// Summary description for ImageLibraryLow.
	/// </summary>

	internal class ImageLibraryLow 
	{		
		
		internal MessageWindow msg;

		// versions before 2007
		internal ImageLibraryPrintArray imgLibPrint;        // Version before 2007 file format
		internal ImageLibraryBackUp imgLibbk;               // Version before 2007 file format
		
		
		// Variable for reading file: first file
		private StreamReader input;

		
		// Variable for reading files. second file
		private StreamReader input2;

		
		// Variable
		protected string sFileName; 
	
		// Variable
		protected string sFileName2; 
	
		// Variable
		protected int N;
	
		// Variable
		protected int M_RowSize;

		// Variable
		private	int		N1;

		// Variable
		private	int		N2;

		// Variable
		private int SECONDARYSIZE=2000; 
	
		// Variable
		internal abmBioLayerBioTemplate x; 
	
		// Variable
		internal abmBioLayerBioTemplateArray y; 

		internal abmBioLayerBioTemplateArray2 y2;

		// Variable
		private StringBuilder sb;

		
		// Variable
		private bool canPrint=false;

		// Variable
		private bool canLoad=false;

		// Summer 2007
		// Version After 2007
		// Version After 2007
		internal ImageLibraryLoad2007 imgLibLoad;       // Version 2007 file format
		internal ImageLibraryBackUp2007 imgLibbk2007;   // Version 2007 file format
		
		
		// whether use imgID to print accvectors
		private bool useImageID=true;


		public ImageLibraryLow(MessageWindow msg1)
		{
			msg=msg1;
			imgLibPrint=new ImageLibraryPrintArray(msg);
			imgLibbk=new ImageLibraryBackUp(msg);

			imgLibLoad=new ImageLibraryLoad2007(msg);
			imgLibbk2007=new ImageLibraryBackUp2007(msg);
		}
		public ImageLibraryLow()
		{
			// A RichTextBox that is never shown, with console printing off. Messages are kept only
			// inside the MessageWindow.
			msg=new MessageWindow(new RichTextBox());
			msg.IsWindowsVersion=false;
			msg.PrintConsoleMessage=false; 
			imgLibPrint=new ImageLibraryPrintArray(msg);
			imgLibbk=new ImageLibraryBackUp(msg);

			imgLibLoad=new ImageLibraryLoad2007(msg);
			imgLibbk2007=new ImageLibraryBackUp2007(msg);
		}
		//********************* new methods Begins ************

		internal string softwareDir=Application.StartupPath+Path.DirectorySeparatorChar;
		/* where is the software directory */

		internal bool isVersion2007=true;
		/** 
		* Whether the initial library is file format 2007 or not
		* 
		* -true: initial library is file format 2007
		* -false: initial library is file format before 2007
		*/


		/**
		* whether use imageID to print accelerated vectors
		* 
		* @param useImageID boolean 
		* -true: use imageID
		* -false: do not use imageID
		*/
		public void setUseImageID(bool x)
		{
			useImageID=x;
			// Passed only to the pre-2007 backup object. The 2007 backup does not receive it.
			imgLibbk.setUseImageID(x);
		}
		/**
		* check whether we'll use imageID
		* 
		* @return boolean 
		* -true: We use imageID
		* -false: We do not use imageID
		*/
		public bool getUseImageID()
		{
			return useImageID;
		}

		//********************* new methods Ends ************

		// Open the file for input
		// If succeed: return true otherwise return false.
		public bool step1_openFile() 
		{
			if(!File.Exists(sFileName))
				return false;
			try
			{
				FileInfo fi=new FileInfo( sFileName);
				input=fi.OpenText();
			}
			catch
			{
				appendText("Cannot Open File: " + sFileName + "\n");
				return false;
			}
			return true;
		}


		// Open the file2 for input			
		// If succeed: return true otherwise return false.
		public bool step1_openFile2() 
		{
			// Both files must exist before either is opened.
			if(!File.Exists(sFileName))
				return false;
			if(!File.Exists(sFileName2))
				return false;
			try
			{
				FileInfo fi=new FileInfo( sFileName);
				input=fi.OpenText();
				FileInfo fi2=new FileInfo(sFileName2);
				input2=fi2.OpenText();
			}
			catch
			{
				appendText("Cannot Open File: " + sFileName + "\n");
				return false;
			}
			return true;
		}


		// Handle exception in reading signature files.
        // If the input file has incorrect format, an exception handling
        // will take place in this routine.
		// Setting one signature for detection failure (0=-10000);
		// The statistics M_RowSize = 1;		
		private bool step2_Exception()
		{
			try
			{					
				x=new abmBioLayerBioTemplate(M_RowSize);
				y=new abmBioLayerBioTemplateArray(1,M_RowSize);
				for(int i=0;i<M_RowSize;i++)			
					x.set(0,i);							// statistic
				// Statistic 0 = -10000 marks detection failure. Deleted entries use -100000
				// instead, and deleteArray1/2 treat any value above 0 as live.
				x.set(-10000,0);						// set 0 to -10000, means detection failure.				
				x.setDir("NA");
				x.setFileName("NA");
				x.setID("0");
				x.setImageX("0");
				x.setImageY("0");
				x.setImageW("0");
				x.setImageH("0");
				y.set(x,0);

			}
			catch
			{
				return false;
			}
			return true;		
		}

		

		// Read the header of the signature file
		// The two numbers in the heater are the following:
		// N - number of the signatures in the files
		// M_RowSize - number of segments in each row of the data file
		public bool step2_readHeader() 
		{
			try
			{					
				// A missing line makes ReadLine return null, and Trim then throws. That is
				// reported as a header error.
				N=int.Parse(input.ReadLine().Trim());
				// Same rule as the 2007 header: the 7 trailing text fields are subtracted, so
				// M_RowSize counts only the statistics.
				M_RowSize=int.Parse(input.ReadLine().Trim())-7;
				// With no signatures, y holds one dummy record whose statistic 0 is -10000
				// (detection failure), so y is never empty.
				if(N==0)		// if no signatures we add a dummy signature.
				{
					if(!step2_Exception())
						return false;
                    // The secondary library always gets a fixed capacity of SECONDARYSIZE entries,
                    // whatever N is.
                    y2 = new abmBioLayerBioTemplateArray2(SECONDARYSIZE, M_RowSize);
					return true;
				}
				x=new abmBioLayerBioTemplate(M_RowSize);
				y=new abmBioLayerBioTemplateArray(N,M_RowSize);
				y2 = new abmBioLayerBioTemplateArray2(SECONDARYSIZE, M_RowSize);
			}
			catch
			{
				appendText("Error during read first two lines from file, " + sFileName + "!\n");
				return false;
			}
			return true;
		}

		// Read the header of the two signature files:
		// The two numbers in the heater are the following:
		// N - number of the signatures in the files
		// M_RowSize - number of segments in each row of the data file
		public bool step2_readHeader2() 
		{
			try
			{					
				N1=int.Parse(input.ReadLine().Trim());
				int M1 = int.Parse(input.ReadLine().Trim()) - 7;

				N2 = int.Parse(input2.ReadLine().Trim());
				int M2 = int.Parse(input2.ReadLine().Trim()) - 7;

				// A mismatch is rejected only when both field counts are non-zero. M_RowSize is
				// always taken from the first file.
				if ( (M1 != M2) && (M1 != 0) && (M2 != 0) )
				{	// if not consistent
					 appendText("Two libraries are not consistent: " + sFileName+", "+sFileName2 + "!\n");
						return false;
				}
				M_RowSize = M1;

				N = N1 + N2;
				if(N==0)		// if no signatures we add a dummy signature.
				{
					return true;
				}
				x=new abmBioLayerBioTemplate(M_RowSize);
				y=new abmBioLayerBioTemplateArray(N,M_RowSize);
                y2 = new abmBioLayerBioTemplateArray2(SECONDARYSIZE, M_RowSize);
			}
			catch
			{
				appendText("Error during read first two lines from file, " + sFileName + "!\n");
				return false;
			}
			return true;
		}


		// Read one record from the files.
        // foramt: the first M_RowSize numbers are statistics
        // and the last 7 items are the file dir
		// filename, id, x coordinate of st image, 
		// y coordinate of splint image, width of splint image, 
		// height of splint image

		// Precond: All fields must be filled.
		public bool step3_readRecord(StreamReader inputReader)
		{
			string str="";
			try
			{
				str=inputReader.ReadLine().Trim();   
			}
			catch
			{
				appendText("Reading signature file: File does not have enough records\n");
				return false;
			}

			// When M_RowSize or N is 0, the line is consumed but not parsed.
			if(M_RowSize>0 && N>0)
			{
				try
				{
					string temp;
					int i,j=0;
					int k=0;
					int m;
					for(m=0;m<M_RowSize;m++)
					{
						// Each field is cut from the front of str, so j stays 0. A missing tab
						// gives IndexOf -1, and Substring then throws, which is reported as too
						// few fields.
						i=str.IndexOf("\t");  // find a tab
						temp=str.Substring(j,i-j);
						str=str.Substring(i+1);
						if(canPrint==true)
							appendText(temp + "\n");
						k=int.Parse(temp);
						x.set(k,m);
					}
					i=str.IndexOf("\t");  
					x.setDir(str.Substring(j,i-j));
					str=str.Substring(i+1);
					i=str.IndexOf("\t"); 
					x.setFileName(str.Substring(j,i-j));			

					str=str.Substring(i+1);
					i=str.IndexOf("\t"); 
					x.setID(str.Substring(j,i-j));

					str=str.Substring(i+1);
					i=str.IndexOf("\t"); 
					x.setImageX(str.Substring(j,i-j));

					str=str.Substring(i+1);
					i=str.IndexOf("\t"); 
					x.setImageY(str.Substring(j,i-j));

					str=str.Substring(i+1);
					i=str.IndexOf("\t"); 
					x.setImageW(str.Substring(j,i-j));

					// H is the last field and takes the rest of the line after the final tab.
					x.setImageH(str.Substring(i+1));

				}
				catch
				{
					appendText("Reading signature file: Records do not have enough fields!\n");
					return false;
				}
			}
			return true;
		}

		
		// Reading all the seven lines in the signature files.
        // If there is error in reading, this routine calls several exceptions
        // to print lettters in the screen to show the file is fine or not.
		// Precond: a library is already opened.
		protected bool step3_readArray() 
		{
			if(N==0)
				return true;
			bool ok=true;
			try
			{
				for(int i=0;i<N && ok!=false;i++)
				{
					// x is filled in place by step3_readRecord and then stored at index i.
					ok=step3_readRecord(input);
					y.set(x,i);
				}
			}
			catch
			{
				appendText("Reading signature file: File does not have enough records!\n");
				return false;
			}
			return ok;
		}

		// Reading all the seven lines in the signature files.
		// Precond: a 2nd library is already opened.
		protected bool step3_readArray2() 
		{
			bool ok=true;
			try
			{
				for(int i=0;i<N1 && ok!=false;i++)
				{
					ok=step3_readRecord(input);
					y.set(x,i);
				}
				for(int i=0;i<N2 && ok!=false;i++)
				{
					ok=step3_readRecord(input2);
					y.set(x,N1+i);
				}
			}
			catch
			{
				appendText("Reading signature file: File does not have enough records!\n");
				return false;
			}
			return ok;
		}

		// Close the file reader.
		// If succeeds, returns true else return false.
		public bool step4_close()
		{
			try
			{
				input.Close();
			}
			catch
			{
				appendText("File not closed properly\n");
				return false;
			}
			return true;
		}

		// Close the two file readers.
		// If succeeds, returns true else return false.
		public bool step4_close2()
		{
			try
			{
				input.Close();
				input2.Close();
			}
			catch
			{
				appendText("File not closed properly\n");
				return false;
			}
			return true;
		}				

		// print File Record
		private void printFileRecord()
		{
			appendText(" " + x.getDir());
			appendText(" " + x.getFileName());
			appendText(" " + x.getID());
			appendText(" " + x.getImageX());
			appendText(" " + x.getImageY());
			appendText(" " + x.getImageW());
			appendText(" " + x.getImageH());
			appendText("\n");
		}
		// Print out the signature library including the statistics and all file names.
		// Precond: A library is already opened and processed.
		// Postcond: printing messages.
		protected void printFileArray()
		{
			for(int i=0;i<N;i++)
			{
				x=y.get(i);
				appendText(""+i+">");
				printFileRecord();
			}
		}

		// Free up memory
		protected void cleanRAM()
		{
			N=0;
			M_RowSize=0;
			input=null;
			input2=null;
			sFileName=null;
			sFileName2=null;
			x=null;
			if(y!=null)
			{
				y.clearRAM();
				y=null;
			}
				
		}

		//********************* For External use Begins ************
		// load the default library
		public bool load() 
		{
			return loadLibrary();
		}

		// load a library: onloyone file name
		public bool load(string s) 
		{
			return loadLibrary(s,0);
		}

		// load the default library: lib1.txt
		public bool loadLibrary()
		{
			return loadLibrary(softwareDir+"lib1.txt",0);
		}

		// load the library with the file name: s
		// loadCode = 0: first load
		// loadCode = 1, load a library and append to an existing one, library 2007
		public bool loadLibrary(string s,int loadCode)
		{
			bool ret=true;
			// file format of version 2007
			if(isVersion2007)	
			{
				ret=imgLibLoad.read1(s,loadCode);
				if(!ret)
				{
					appendText("Library not loaded, please check library file!\n");
					return false;
				}

					// to testify the quality of the library
				M_RowSize=imgLibLoad.M;
				N=imgLibLoad.N;
				// Only checked on a first load. After an append, imgLibLoad.N is the appended
				// file's count while the list holds all files, so the two would differ.
				if((N!=imgLibLoad.y.getN()) && loadCode==0)
				{
					appendText("Inconsistency:\n Library file N = "+ N + 
						"\nIn Memory Library N = " + imgLibLoad.y.getN() + "\n");
				}			

			} 
			if(ret==true)
				appendText("Library, "+s + ", loaded!\n");
			return ret;
		}
		public bool loadLibrary(string s,string s2)
		{
			// s2 is appended only after s loaded; s replaces whatever was loaded before.
			bool ret=loadLibrary(s,0);
			if(!ret)
				return false;
			ret=loadLibrary(s2,1);
			return ret;
		}
		public bool loadLibrary(int i)
		{
			string fileName=softwareDir+"lib"+i+".txt";
			return loadLibrary(fileName,0);
		}

		// load the library with the file name: filename
		public bool addLibrary(string fileName)
		{
			bool ret=loadLibrary(fileName,1);
			return ret;
		}


		public bool loadLibraryList(string[] fileList)
		{
			int length=fileList.Length;
			if(length==0)
			{
				appendText("Library file list length = " + length + "\n");
				return false;
			}
			string fileName=fileList[0];
			appendText("loading " + fileName + "...\n");
			// The first file replaces the current library with loadCode 0; the rest are appended.
			// Loading stops at the first failure, and files loaded before it stay in memory.
			bool ret=loadLibrary(fileName,0);
			if(!ret)
				return false;
			for(int i=1;i<length;i++)
			{
				fileName=fileList[i];
				appendText("loading " + fileName + "...\n");
				ret=loadLibrary(fileName,1);
				if(!ret)
					return false;
			}
			return true;
		}

		// clear the library from the RAM
		public bool clear() 
		{
			if(isVersion2007) 
			{
				// For file format 2007 only the list is cleared. N and M_RowSize keep their last
				// values.
				if(imgLibLoad.y==null)
					return false;
				return imgLibLoad.y.Clear();
			}
			try
			{
				if(y==null)
					return false;
				cleanRAM();
				return true;
			}
			catch
			{
				appendText("Image Signature Library: Clear Fails!\n");
				return false;
			}
		}




		// two libraries, each can of 1000 images
		// primary(1) and working(2) library
		// primary library with 1000 signatures.
		//Can be changed to different size later on.

		// Post condition: add to working library.
		// ture if succeeds, else false
		internal bool add(abmBioLayerBioTemplate x) 
		{
			return y2.add(x);
		}

		// delete all the signatures with id specified
		// find the signature with the targt ID, set the target to zero
		// Postcondition: the target signature is deleted from the working library
		// Return: true if succeeds else false
		protected bool deleteArray1(string ID)
		{
			if(N==0)
			{
				appendText("No data!\n");
				return false;
			}
			abmBioLayerBioTemplate xx;
			string s;
			bool retc=false;
			try
			{
				for(int i=0;i<N;i++)
				{
					xx=y.get(i);
					s=xx.getID();
					// Every entry with this ID is marked, not just the first. The result reflects
					// only the last match: true if that entry was live (statistic 0 > 0) before
					// marking.
					if(ID==s)
					{
						retc=(xx.get(0)>0)?true:false;
						xx.set(-100000,0);
						y.set(xx,i);
					}
				}
			}
			catch(Exception e)
			{
				appendText(e + "\n");
				return false;
			}
			if(retc)
				appendText("Primary Library: Signature, " + ID + " deleted!\n");
			else
				appendText("Primary Library: Signature, " + ID + " not found!\n");

			return retc;		
		}



		// delete all the signatures with id specified
		// find the signature with the targt ID, set the target to zero
		// Postcondition: the target signature is deleted from the working library
		// Return: true if succeeds else false
		protected bool deleteArray2(string ID)
		{
			// Checks the primary count N, so an empty primary library also blocks deletes from the
			// secondary one.
			if(N==0)
			{
				appendText("No data!\n");
				return false;
			}
			if(y2==null)
				return false;
			bool retc=false;
			try
			{
				// This local shadows the field N2. It is the number of entries currently in the
				// secondary library.
				int N2=y2.getNumberOfElement();
				abmBioLayerBioTemplate xx;
				string s;
				for(int i=0;i<N2;i++)
				{
					xx=y2.getSignature(i);
					s=xx.getID();
					if(ID==s)
					{
						retc=(xx.get(0)>0)?true:false;
						xx.set(-100000,0);
						y2.setElement(xx,i);
					}
				}
			}
			catch(Exception e)
			{
				appendText(e + "\n");
				return false;
			}
			if(retc)
				appendText("Secondary Library: Signature, " + ID + " deleted!\n");
			else
				appendText("Secondary Library: Signature, " + ID + " not found!\n");

			return retc;		
		}




		// Print the first/working library
		// not used in Image Signature 2007
		// Precond: library has been read.
		public bool printLibrary1() 
		{
			return imgLibPrint.printLibrary1(N,M_RowSize,y);
		}

		// Print the second/primary library
		// not used in Image Signature 2007
		// Precond: library has been read.
		public bool printLibrary2() 
		{
			return imgLibPrint.printLibrary2(N,M_RowSize,y2);
		}

		// Print the second/primary library
		// Precond: library has been read.
		public bool printLibrary12() 
		{
			// Format 2007 prints the single list; the older format prints both arrays.
			if(isVersion2007)	// file format 2007
				return imgLibPrint.printLibrary12(imgLibLoad.y);
			return imgLibPrint.printLibrary12(N,M_RowSize,y,y2);
		}




		// for file format 2007
		public bool quickPrint() 
		{
			if(imgLibLoad==null)
				return false;
			if(imgLibLoad.y==null)
				return false;
			appendText("Number Of Signatures in Library: " + imgLibLoad.y.getN()+"\n");
			appendText("Number Of Signatures in Use: " + imgLibLoad.y.getNUsed()+"\n");
			return true;
		}

		// printing the signatures in the list
		// for file format 2007
		// step == 0: print the signatures
		public bool printing(int step) 
		{
			if(!isVersion2007)				// only file format 2007
				return false;
			return imgLibPrint.printing(imgLibLoad.y,step);
		}


		// Output a string of the stored library.
		public string toString() 
		{
			if(imgLibLoad.y==null)
				return "Library not loaded!\n";
			string ss="Number Of Signatures in Library: " + imgLibLoad.y.getN() + "\n";
			ss += "Number Of Signatures in Use: " + imgLibLoad.y.getNUsed() + "\n";
			return ss;

		}


		internal void appendText(string s)
		{
			msg.appendText(s);
		}

		internal void setText(string s)
		{
			msg.setText(s);
		}

	} /* END OF BASE CLASS */



	// ********************************** Version after 2007

	public class ImageLibraryLoad2007
    {
          
        private const int BUFFER_SIZE=256*1024;
	//=============================================

	// variable
	protected MessageWindow msg;
	// variable
	public bool isWindowsVersion=true;    
	
	private abmBioLayerBioTemplate x; 

	/**
	* signature library in the new version of format 2007
	*/
	internal SignatureList y;

	//count
	private bool canPrint=false;
	private bool canLoad=false;

	// The two numbers in the heater are the following:
	//	SStatistics array size
	internal int N;
	//	M_RowSize - number of segments in each row of the data file
	internal int M;
	
	internal int N1;
	internal int M1;

	// Variable for reading file: first file
	private StreamReader input;

	/// <summary>
	/// Static, so this one buffer is shared by every ImageLibraryLoad2007 instance in the process.
	/// </summary>
	private static char[] buffer=new char[BUFFER_SIZE];

	/**
	* software directory
	*/
	internal String softwareDir=Application.StartupPath+Path.DirectorySeparatorChar;

	//  we need an object for fast parsing
	private StringToSignature sts;

	/**
	* a string buffer to read data
	*/
	private String currentLine="";
	//=============================================


	// constructor
	public ImageLibraryLoad2007(MessageWindow msg1)
	{
		msg=msg1;
		isWindowsVersion=true;
	}	



	// read a library of file format 2007
	// for the library loaded, it's loadCode=0;
	// loadCode = 0, load a library and create a new one, library 2007
	// loadCode = 1, load a library and append to an existing one, library 2007
	internal bool read1(string sFileName,int loadCode)
	{
		if(loadCode==0)
			return read1_first(sFileName);
		return read1_rest(sFileName);
	}

	// read a library of file format 2007
	// for the first a library is loaded
	// for the library loaded, it's loadCode=0;
	// loadCode = 0, load a library and create a new one, library 2007
	internal bool read1_first(string sFileName)
	{
		bool isTrue;
		isTrue=step1_openFile(sFileName);		// step1: open a signature file.
		if(canPrint==true)
			appendText("File opend.\n");
		if(!isTrue)
			return false;

		isTrue=step2_readHeader(0);				// step 2: read the header
		if(!isTrue)
			return false;
		
		if(N==0)
		{
			isTrue=step4_close();
			return true;
		}


		isTrue=step3_readArray();				// step3: read the file
		if(!isTrue)
		{
			isTrue=step4_close();
			appendText("Invalid data!\n");
			return false;
		}
		isTrue=step4_close();				// step4: close the file
		if(!isTrue)
			return false;
		if(canPrint==true)
			appendText("File closed.\n");

		return true;
	}	

	// read a library of file format 2007
	// for the second or other library
	// for the rest library, it's loadCode=1;
	// loadCode = 1, load a library and append to an existing one, library 2007
	internal bool read1_rest(string sFileName)
	{
		bool isTrue;
		isTrue=step1_openFile(sFileName);		// step1: open a signature file.
		if(canPrint==true)
			appendText("File opend.\n");
		if(!isTrue)
			return false;

		isTrue=step2_readHeader(1);				// step 2: read the header
		if(!isTrue)
			return false;
		
		if(N1==0)
		{
			isTrue=step4_close();
			return true;
		}
		// N is set to this file's count so step3_readArray reads exactly N1 records. After an
		// append, N holds the last file's count, not the list total.
		N = N1;


		isTrue=step3_readArray();				// step3: read the file
		if(!isTrue)
		{
			isTrue=step4_close();
			appendText("Invalid data!\n");
			return false;
		}
		isTrue=step4_close();				// step4: close the file
		if(!isTrue)
			return false;
		if(canPrint==true)
			appendText("File closed.\n");
		return true;
	}	


	// Open the file for input
	// If succeed: return true otherwise return false.
	public bool step1_openFile(String sFileName) 
	{
		if(!File.Exists(sFileName))
			return false;
		try
		{
			input=new StreamReader(sFileName);
		}
		catch
		{
			appendText("Cannot Open File: " + sFileName + "\n");
			return false;
		}
		return true;
	}


	// Read the header of the file
	// loadCode 0: first library, loadCode 1: appended library
	public bool step2_readHeader(int loadCode) 
	{
		if(loadCode == 0) {
			return step2_readHeader0();
		}
			return step2_readHeader1();
	}

	
	// for load code 0
	public bool step2_readHeader0() 
	{
		try
		{					
			//				load the header
			N=int.Parse(input.ReadLine().Trim());
			// The header's second number counts all fields in a record. The last 7 are dir, file
			// name, ID, X, Y, W and H, so M is the number of statistic fields. Example: 107 gives
			// M = 100.
			M=int.Parse(input.ReadLine().Trim())-7;
			// The list is created before the N==0 return, so an empty first library still leaves
			// an empty list that later appends and adds can use.
			y=new SignatureList(M);
			if(N==0)
				return true;
			x=new abmBioLayerBioTemplate(M);

			// we need an object for fast parsing
			sts = new StringToSignature(M);
		}
		catch
		{
			appendText("Error during read first two lines from file!\n");
			return false;
		}
		return true;
	}
	// for load code 1
	public bool step2_readHeader1() 
	{
		try
		{					
			N1=int.Parse(input.ReadLine().Trim());
			M1=int.Parse(input.ReadLine().Trim())-7;
			// An empty appended file is accepted before the M check, so its field count is never
			// compared.
			if(N1==0)
				return true;
			if(M != M1)
			{
				appendText("Second library file has different type of signatures!\n");
				return false;
			}
			// The parser is missing when the first library was empty (step2_readHeader0 returns
			// before creating it). Create it here with the first library's M.
			if(sts==null)
			{
				x=new abmBioLayerBioTemplate(M);
				sts = new StringToSignature(M);
			}
		}
		catch
		{
			appendText("Error during read first two lines from file!\n");
			return false;
		}
		return true;
	}



	//*******************************************************************
	// read each signature object

	/**
	* Read a line
	*/
	public bool step3_readLine(StreamReader inputReader)
	{	
		try
		{
			// At end of file ReadLine returns null and Trim throws. That is reported as too few
			// records.
			currentLine =  inputReader.ReadLine().Trim();    
		}
		catch
		{
			appendText("Reading signature file: File does not have enough records\n");
			return false;
		}
		return true;
	}

	/**
	* Create a signature
	*/
	public bool step3_createSignature(String s)
	{
		bool ret;
		try
		{
			x = sts.createSignature(s);
		}
		catch
		{
			appendText("Reading signature file: Records do not have enough fields!\n");
			return false;
		}
		// A parsed record that fails the check is marked with -100000 in statistic 0 and the load
		// is aborted. The caller closes the file and reports invalid data.
		ret = sts.check(x);
		if(!ret)
		{
			x.set(-100000,0);
			return false;
		}
		return true;
	}


	// Reading all the seven lines in the signature files.
	// in one step, to speed up the program
	protected bool step3_readArray() 
	{
		if(N==0)
			return true;
		bool ok=true;
		try
		{
			// The load time is always reported, even when canPrint is false.
			DateTime t1=DateTime.Now;

			string s;
			int i = 0;
			int linecount = 0;
			int pagecount = 0;
			String remainder = "";
			String line = "";
			String block=null;
			int lastChar=-1;
			int count;
			// Reads the file in blocks of up to BUFFER_SIZE chars. Only the text up to the last
			// '\n' of each block is parsed; the tail after it is carried in remainder and put in
			// front of the next block. So a record split across two blocks is parsed whole.
			// Example: a block ending "...\n12\t7" keeps "12\t7" for the next block. A block with
			// no '\n' at all goes entirely into remainder and nothing is parsed from it.
			while((count=input.ReadBlock(buffer,0,BUFFER_SIZE))>0) {
				StringBuilder stb=new StringBuilder();
				line=new String(buffer,0,count);
				if(canPrint==true)
					appendText(line + "\n\n\n");
				lastChar=line.LastIndexOf('\n');
				if(lastChar<0) { remainder+=line; continue; }
				stb.Append(remainder);
				stb.Append(line.Substring(0,lastChar));
				block=stb.ToString();
				remainder=line.Substring(lastChar+1);


				StringReader sr = new StringReader(block);
				linecount=0;
				// Stops at N records even if the block has more lines. Extra lines past the header
				// count are ignored.
				while( ((s=sr.ReadLine())!=null) && i<this.N) {
					ok = step3_createSignature(s);
					if(!ok)  return false;
					y.InsertAfter(x);
					i++;
					linecount++;
				}
				if(canPrint==true)
					appendText("Page " + pagecount + ": lines = " + linecount + "\n");
				pagecount++;
				sr.Close();
				sr = null;
			}
			// The last line may have no trailing '\n', so it is still in remainder when the reads
			// end. Parse it here unless N records were already read.
			if(remainder.Trim().Length>0 && i<this.N) {
				ok = step3_createSignature(remainder);
				if(!ok)  return false;
				y.InsertAfter(x);
			}
			TimeSpan tg = DateTime.Now - t1;	
			appendText("Load Library Time span = " + tg.ToString() + "\n");						

		}
		catch(Exception e)
		{
			appendText(e.ToString() + "\nReading signature file: File does not have enough records!\n");
			return false;
		}

		return ok;
	}




	// Close the file reader.
	// If succeeds, returns true else return false.
	public bool step4_close()
	{
		try
		{
			input.Close();
		}
		catch
		{
			appendText("File not closed properly\n");
			return false;
		}
		return true;
	}

	internal void appendText(string s)
	{
		msg.appendText(s);
	}

	internal void setText(string s)
	{
		msg.setText(s);
	}

} /* END OF LOAD 2007 CLASS */



	// ********************************** Version After 2007



	/// <summary>
	/// Summary description for ImageLibraryLayer.
	/// </summary>
	internal class ImageLibraryLayer :  ImageLibraryLow
	{
		
		// We may need a string either X1" or "X2" to identify the usors who use this software.
		private string libraryID="0";


		public ImageLibraryLayer() : base()
		{
		}
		public ImageLibraryLayer(MessageWindow msg1,string ID): base(msg1)
		{
			libraryID=ID;
		}
		public ImageLibraryLayer(MessageWindow msg1): base(msg1)
		{
			libraryID="0";
		}
		public bool IsWindowsVersion
		{
			get{return msg.IsWindowsVersion;}
			set{msg.IsWindowsVersion=	value;}
		}
		public bool PrintConsoleMessage
		{
			get{return msg.PrintConsoleMessage;}
			set{msg.PrintConsoleMessage=	value;}
		}
		internal string getConsoleMessage()
		{
			return msg.getConsoleMessage();
		}
	

		public RichTextBox getRichTextBox() 
		{ 
			return msg.display3;
		}
		public void setRichTextBox(RichTextBox d1)
		{
			msg.display3=	d1;
		}
		public string getLibraryID()
		{
			return libraryID;
		}

		public bool setLibraryID(string x)
		{
			libraryID=x;
			return true;
		}

		// backup file. in current directory
		// backup lib1_bk.txt
		//==========================================
		public bool backup()
		{
			return backup(softwareDir+"lib1_bk.txt");
		}

		// lib1_bk.txt
		public bool backup(string fileName)
		{
			bool b=false;
			if(isVersion2007)
			{
				try
				{
					// Format 2007 writes the single list; the older format writes the primary and
					// secondary arrays together.
					b=imgLibbk2007.backup(fileName,imgLibLoad.y);
				}
				catch(Exception e)
				{
					setText(e + "\n");
					return false;
				}
			}
			else
			{
				try
				{
					b=imgLibbk.backup(fileName,N,M_RowSize,y,y2);
				}
				catch(Exception e)
				{
					setText(e + "\n");
					return false;
				}
			}
			return b;
		}

		// not to set imageID
		// not to set xywh
		private abmBioLayerBioTemplate getTemplate(int[] ta,string path,string name,string ID)
		{
			abmBioLayerBioTemplate s=new abmBioLayerBioTemplate(M_RowSize);
			int[] sa=new int[M_RowSize];
			// The statistics are fitted to M_RowSize: longer input is cut off and shorter input is
			// padded with zeros. Example: M_RowSize = 5 and ta = {4,9,2} gives {4,9,2,0,0}.
			if(ta.Length>=M_RowSize)
				for(int i=0;i<M_RowSize;i++)
					sa[i]=ta[i];	// copy
			else
			{
				for(int i=0;i<ta.Length;i++)
					sa[i]=ta[i];	// copy
				for(int i=ta.Length;i<M_RowSize;i++)
					sa[i]=0;	// copy
			}
			s.set(sa);
			s.setDir(path);
			s.setFileName(name);
			s.setID(ID);

			s.setImageX("0");
			s.setImageY("0");
			s.setImageW("0");
			s.setImageH("0");


			return s;
		}

		// not to set imageID
		private abmBioLayerBioTemplate getTemplate(int[] ta,string path,string name,string ID,
			string x,string y,string w,string h)
		{
			abmBioLayerBioTemplate s=new abmBioLayerBioTemplate(M_RowSize);
			int[] sa=new int[M_RowSize];
			if(ta.Length>=M_RowSize)
				for(int i=0;i<M_RowSize;i++)
					sa[i]=ta[i];	// copy
			else
			{
				for(int i=0;i<ta.Length;i++)
					sa[i]=ta[i];	// copy
				for(int i=ta.Length;i<M_RowSize;i++)
					sa[i]=0;	// copy
			}
			s.set(sa);
			s.setDir(path);
			s.setFileName(name);
			s.setID(ID);

			s.setImageX(x);
			s.setImageY(y);
			s.setImageW(w);
			s.setImageH(h);


			return s;
		}

		// not to set imageID
		// not to set xywh
		public bool addSignature(int[] ta,string path,string name,string ID)  
		{
			abmBioLayerBioTemplate s=getTemplate(ta,path,name,ID);
			bool ok=false;
			if(isVersion2007)	// file format 2007
			{

				if(imgLibLoad.y==null)
				{
					appendText("Please load library first!\n");
					return false;
				}
				ok=imgLibLoad.y.InsertAfter(s);
			}
			else				// file format 2006
			{
				if(y==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				if(y2==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				ok=y2.add(s);
			}
			return ok;
		}

		public bool addSignature(int[] ta,string path,string name,string ID,
			string imgX,string imgY,string imgW,string imgH)  
		{

			abmBioLayerBioTemplate s=getTemplate(ta,path,name,ID,
				imgX,imgY,imgW,imgH);
			bool ok=false;

			if(isVersion2007)	// file format 2007
			{
				if(imgLibLoad.y==null)
				{
					appendText("Please load library first!\n");
					return false;
				}
				ok=imgLibLoad.y.InsertAfter(s);
			}
			else				// file format 2006
			{
				if(y==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				if(y2==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				ok=y2.add(s);
			}
			return ok;
		}


		public bool deleteSignature(int[] ta,string path,string name,string ID)
		{
			return deleteSignature(ID);
		}

		public bool replaceSignature(int[] ta,string path,string name,string ID)  
		{
			ImageSignature sig=new ImageSignature();
			sig.setSignature(ta);
			sig.setImagePath(path);
			sig.setImageName(name);
			sig.setID(ID);
			return replaceSignature(sig);
		}

		public bool addSignature(ImageSignature sig)  
		{
			// Signatures with status 0 or below are refused without a message.
			if(sig.getStatus()<=0)
				return false;
			abmBioLayerBioTemplate s=getTemplate(sig.getSignatureAttributes(),
				sig.getImagePath(),sig.getImageName(),sig.getID());
			bool ok=false;

			if(isVersion2007)	// file format 2007
			{
				if(imgLibLoad.y==null)
				{
					appendText("Please load library first!\n");
					return false;
				}
				ok=imgLibLoad.y.InsertAfter(s);
			}
			else				// file format 2006
			{
				if(y==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				if(y2==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				ok=y2.add(s);
			}
			return ok;
		}

		public bool deleteSignature(ImageSignature sig)
		{
			return deleteSignature(sig.getID());
		}

		public bool deleteSignature(string ID)
		{
			bool ok;
			if(isVersion2007)	// file format 2007
			{
				if(imgLibLoad.y==null)
				{
					appendText("Please load library first!\n");
					return false;
				}
				ok=imgLibLoad.y.delete(ID);
			}
			else				// file format 2006
			{
				if(y==null)
				{
					appendText("Please load primary library first!\n");
					return false;
				}
				// Both deletes always run before their results are combined, so the ID is removed
				// from both libraries. The result is true if either removed a live entry.
				ok=deleteArray1(ID);
				bool ok1=deleteArray2(ID);
				ok=(ok==true)?true:ok1;
			}
			return ok;
		}

		public bool replaceSignature(ImageSignature sig)  
		{
			// Add runs only if the delete succeeded, so an ID not in the library is never added.
			// If the add then fails, the old entry stays deleted.
			bool ok=deleteSignature(sig);
			if(!ok)
				return ok;

			bool ok1=addSignature(sig);
			if(!ok1)
				return ok1;

			return true;
		}

		// version after 2007
		// merge two libraries into one.
		public bool  mergeLibrary(string libFile1,string libFile2,string outputLib)
		{
			appendText("Merge Libraries: " + libFile1+" "+libFile2+" " + outputLib+"!\n");
			// The merged result stays loaded in memory after it is written to outputLib.
			bool ok=loadLibrary(libFile1, libFile2);
			if(!ok)
			{
				appendText("Library Loading Fails!\n");				
				return false;
			}
				
			ok=backup(outputLib);
			if(!ok)
			{
				appendText("Library Saving Fails!\n");				
				return false;
			}
			appendText("Merge Library completed: " + libFile1+" "+libFile2+" " + outputLib+"!\n");				
			return true;
		}




		public int getPrimaryLibraryLimit() 
		{ 
			if(isVersion2007)	// file format 2007
			{
				if(imgLibLoad.y==null)
					return 0;
				// In file format 2007 this returns the number of signatures in the list, not a
				// limit.
				return (int)imgLibLoad.y.getN();
			}
			if(y==null)
				return 0;
			return y.getN();
		}


		public int getSecondaryLibraryLimit() 
		{ 
			if(isVersion2007)	// file format 2007
			{
				if(imgLibLoad.y==null)
					return 0;
				// In file format 2007 this returns the number of signatures in use.
				return (int)imgLibLoad.y.getNUsed();
			}

			if(y2==null)
				return 0;
			return y2.getLimit();
		}


		internal abmBioLayerBioTemplateArray get1()
		{
			return y;
		}
		internal abmBioLayerBioTemplateArray2 get2()
		{
			return y2;
		}

		internal SignatureList getList()
		{
			return imgLibLoad.y;
		}
	}

	internal class ImageLibraryThread
	{
		// Variables
		private ImageLibrary imglib;
		/// <summary>
		/// 86400000 ms = 24 h × 3600 s × 1000 ms.
		/// </summary>
		private int sleepTime=86400000;                  // 24 hours
		private string fileName="lib1_bk.txt";

		private bool go=true;

		// directory of the software
		internal string softwareDir=Application.StartupPath+"\\";

		/* constructor */
		public ImageLibraryThread(ImageLibrary imglib1)
		{
			imglib=imglib1;
			// check whether the backup directory is available
			if(!Directory.Exists(softwareDir+"backup\\"))
				Directory.CreateDirectory(softwareDir+"backup\\");
		}

		public void setSleepTime(int i)
		{
			sleepTime=i;
		}
		public int getSleelTime()
		{
			return sleepTime;
		}
		public void setFileName()
		{
			// The fields are not zero-padded, and the finest unit is one second. Two backups
			// within the same second get the same name.
			fileName=softwareDir+"backup\\"+
				DateTime.Now.Year +"_"+
				DateTime.Now.Month +"_"+
				DateTime.Now.Day +"_"+
				DateTime.Now.Hour +"_"+
				DateTime.Now.Minute +"_"+
				DateTime.Now.Second +
				".txt";
		}
		public string getFileName()
		{
			return fileName;
		}

		/// <summary>
		/// Blocks the calling thread until stop(). The first backup happens only after a full
		/// sleep, not at start.
		/// </summary>
		public void start()
		{
			go=true;
			while(go)
			{
				System.Threading.Thread.Sleep(sleepTime);
				appendText("Backup...\n");
				setFileName();
				imglib.backup(fileName);
			}
		}
		public void stop()
		{
			// Takes effect only after the current Sleep ends, so up to one more backup may be
			// written.
			go=false;
		}
		private void appendText(string s)
		{
			if(imglib==null)
				return;
			if(imglib.getRichTextBox()==null)
				return;
			imglib.getRichTextBox().AppendText(s);
		}
	}
}
