/*
 * Runs a batch workflow over a set of filter objects. Batch70 receives the filters and a parameter
 * object, builds a BatchLayer, forwards its public calls to it and logs exceptions to a rich text
 * box through Helper70. BatchLayer orders the steps. open reads record and window files. load runs
 * checks, hands every filter to the parameter object and applies the stored window strings. run
 * executes the current execution code and records batchStatus. save writes data through several
 * record writers. abmBioLayerBioFile supplies small file helpers that log failures and return
 * false instead of throwing. The shared state is tranAppletPara, the execution-code arrays and the
 * window strings and flags held by abmbf.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Peldador.TransApplet70.Batch70
{
	using Helper70		    = Peldador.TransApplet70.Helper70.Helper70;
	
	#region Section -1 Batch70
	
	/// <summary>
	/// Facade whose public methods mostly delegate to abmblayer; load, run, the parameter calls and
	/// setExecutionCode have no try block, so their exceptions reach the caller.
	/// </summary>
	public class Batch70 : I_Batch
	{
		public Helper70 h70;
		public Peldador.TransApplet70.Input70.Input70 input;
		public Peldador.TransApplet70.ImageSignature70.ImageSignature imageSignature;
		public Peldador.TransApplet70.Results_1N.Results_1N results_1N;
		public Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70 ipp70;
		public Peldador.TransApplet70.ImageProcessing70.ImageProcessing70 ip70;
		public Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 rd70;
		public Peldador.TransApplet70.ImageSignatureFilter70.ImageSignatureFilter sf70;
		public Peldador.TransApplet70.UnsupervisedFilter70.UnsupervisedFilter us70;
		public Peldador.TransApplet70.BioFilter70.BioFilter bf70;
		public Peldador.TransApplet70.NeuralFilter70.NeuralFilter nf70;
		public Peldador.TransApplet70.NeuralNet70.NeuralNet70 nn70;

		/// <summary>
		/// Ends with a separator so that file names can be appended directly, the same form
		/// setFilePath keeps.
		/// </summary>
		internal string softwareDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "data")+Path.DirectorySeparatorChar;
		internal string softwareDir1 = System.Windows.Forms.Application.StartupPath;

		/// <summary>
		/// These default to the data folder under the startup path and are rebuilt together by
		/// setFilePath.
		/// </summary>
		internal string a1File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "a1.txt");
		internal string a2File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "a2.txt");
		internal string a3File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "a3.txt");
		internal string a4File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "a4.txt");
		internal string a5File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "a5.txt");
		internal string b1File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "b1.txt");
		internal string c1File=Path.Combine(System.Windows.Forms.Application.StartupPath, "data", "c1.txt");					

		internal BatchLayer abmblayer;
				
		public Batch70(RichTextBox display3a, 
			Peldador.TransApplet70.ImageSignature70.ImageSignature imageSignaturea,
			Peldador.TransApplet70.Results_1N.Results_1N results_1Na, 
			Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70 ipp70a,
			Peldador.TransApplet70.ImageProcessing70.ImageProcessing70 ip70a, 
			Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 rd70a,
			Peldador.TransApplet70.ImageSignatureFilter70.ImageSignatureFilter sf70a, 
			Peldador.TransApplet70.UnsupervisedFilter70.UnsupervisedFilter us70a,
			Peldador.TransApplet70.BioFilter70.BioFilter bf70a, 
			Peldador.TransApplet70.NeuralFilter70.NeuralFilter nf70a,
			Peldador.TransApplet70.NeuralNet70.NeuralNet70 nn70a,
			Peldador.TransApplet70.TransAppletParameters.TranaAppletParameters tranAppletPara1)
		{
			// h70 is created first because appendText, used by the catch below, writes through it.
			// abmblayer is created after every filter is assigned, since the BatchLayer
			// constructor reads h70 from this object. createArrays runs here, before any caller
			// reads executionCodeName or executionCodeValue through this object.
			try{
				h70 = new Helper70(display3a);
				input = new Peldador.TransApplet70.Input70.Input70(display3a);
				imageSignature=imageSignaturea;
				results_1N=results_1Na;
				ipp70=ipp70a;
				ip70=ip70a;
				rd70=rd70a;
				sf70=sf70a;
				us70=us70a;
				bf70=bf70a;
				nf70 = nf70a;
				nn70 = nn70a;
				abmblayer = new BatchLayer (this);
				abmblayer.tranAppletPara = tranAppletPara1;
				abmblayer.abmta.createArrays();
				}catch(Exception ex){
					appendText(ex.ToString()+"\n");
				}
		}//end of constructor	
		
		public bool save(int i)
		{
			// If the constructor failed before abmblayer was set, save reports the error and
			// returns false instead of throwing.
			if(abmblayer==null){
				appendText("Internal Error!\n");
				return false;
			}//end of if
			try{
				return abmblayer.save(i);
			}catch(Exception ex){
				appendText(ex.ToString()+"\n");
				return false;
			}
		}//end of save()
		
		public bool getExecutionCodeStatus()
		{
			return true;
		}//end of getExecutionCodeStatus

		public bool open(int i)
		{
			// Unlike save, a failure here is also shown in a message box as well as being logged.
			try{
				return abmblayer.open(i);
			}catch(Exception ex){
				appendText(ex.ToString()+"\n");
				System.Windows.Forms.MessageBox.Show(ex.ToString());
				return false;
			}
		}//end of open
		
		public bool load()
		{
			return abmblayer.load();
		}
		
		
		public bool run()
		{
			return abmblayer.run();
		}
		
		public bool setCurrentParameters()
		{
			return abmblayer.setCurrentParameters();
		}

		public bool getCurrentParameters()
		{
			return abmblayer.getCurrentParameters();
		}
		
		public Peldador.TransApplet70.TransAppletParameters.TranaAppletParameters getParameter()
		{
			return abmblayer.tranAppletPara;
		}//end of getParameter
		
		public bool example(int x)
		{
			// Same as open with the same index.
			return open(x);
		}//end of example
			
		public void setExecutionCode(int x)
		{
			abmblayer.setExecutionCode(x);
		}
		
		public int getExecutionCode()
		{
			// The cast throws InvalidCastException if tranAppletPara is not a
			// TransAppletParametersData.
			return ((TransAppletParameters.TransAppletParametersData)abmblayer.tranAppletPara).executionCode;
		}
		
		public bool setFilePath(string s)
		{
			// The path is trimmed first. A folder that does not exist returns false and leaves
			// every path unchanged.
			string s1=s.Trim();
			if(!Directory.Exists(s1)){
				return false;
			}//end of if
			
			softwareDir = s1;
			// Adds the separator when it is missing, so a folder "data2" becomes "data2\" on
			// Windows and a1File becomes "data2\a1.txt". softwareDir1 is not updated.
			if(!softwareDir.EndsWith(Path.DirectorySeparatorChar.ToString())){
				softwareDir=softwareDir+Path.DirectorySeparatorChar;
			}//
			
			a1File=softwareDir+"a1.txt";
			a2File=softwareDir+"a2.txt";
			a3File=softwareDir+"a3.txt";
			a4File=softwareDir+"a4.txt";
			a5File=softwareDir+"a5.txt";
			b1File=softwareDir+"b1.txt";
			c1File=softwareDir+"c1.txt";
			
			appendText("New software data folder is: "+softwareDir+"\n");
			return true;
		}
		
		public string getFilePath()
		{
			return softwareDir;
		}

		
		public string[] getExecutionCodeName()
		{
			return abmblayer.abmta.executionCodeName;
		}
		
		public int[] getExecutionCodeValue()
		{
			return abmblayer.abmta.executionCodeValue;
		}
		
		public string getInfomation()
		{
			return "Peldador.TransApplet";
		}
		
		
		public string toString()
		{
			return "http://vendor.example";
		}//end of toString
		
		/// <summary>
		/// All logging in this class goes through h70, so it needs the constructor to have created
		/// h70.
		/// </summary>
		internal void appendText(string s)
		{
			h70.appendText(s);
		}
		
		internal void setText(string s)
		{
			h70.setText(s);
		}


	}//end of class
	#endregion
	
	#region Batch70 Low Level functions: data structure version
	internal class BatchLayerLow : BatchLayerData
	{
		public BatchLayerLow (Batch70 a1):base (a1) 
		{
		}
		
		#region Batch70 Low Level functions: data structure version
		private void setCurrentParameters_input()
		{
		}//end of setCurrentParameters_input

		private void setCurrentParameters_ImagePreProcessing()
		{
			tranAppletPara.setPreProcessingFilterData(a.ipp70);
		}//end of setCurrentParameters_ImagePreProcessing

		private void setCurrentParameters_ImageProcessing()
		{
			tranAppletPara.setImageProcessingFilterData(a.ip70);
		}//end of setCurrentParameters_ImageProcessing

		private void setCurrentParameters_Reduction()
		{
			tranAppletPara.setReductionFilterData(a.rd70);
		}//end of setCurrentParameters_Reduction

		private void setCurrentParameters_signature()
		{
			tranAppletPara.setSignatureFilterData(a.sf70);
		}//end of setCurrentParameters_signature

		private void setCurrentParameters_unsupervised()
		{
			tranAppletPara.setUnsupervisedFilterData(a.us70);
		}//end of setCurrentParameters_unsupervised

		private void setCurrentParameters_BioFilter()
		{
			tranAppletPara.setBioFilterData(a.bf70);
		}//end of setCurrentParameters_BioFilter
		
		private void setCurrentParameters_NeuralFilter()
		{
			tranAppletPara.setNeuralFilterData(a.nf70);
		}//end of setCurrentParameters_NeuralFilter

		private void setCurrentParameters_NeuralNet()
		{
			tranAppletPara.setNeuralNetData(a.nn70);
		}//end of setCurrentParameters_NeuralNet

		#endregion
	
		/// <summary>
		/// Runs the filter steps in a fixed order. The first exception stops the remaining steps,
		/// is logged and gives false, while the steps already done stay applied.
		/// </summary>
		public bool setCurrentParameters()
		{
			try{
				setCurrentParameters_input();
				setCurrentParameters_ImagePreProcessing();
				setCurrentParameters_ImageProcessing();
				setCurrentParameters_Reduction();
				setCurrentParameters_signature();
				setCurrentParameters_unsupervised();
				setCurrentParameters_BioFilter();
				setCurrentParameters_NeuralFilter();
				setCurrentParameters_NeuralNet();
				
			}catch (Exception ex){
				appendText(ex.ToString()+"\n");
				return false;
			}//end of try
			return true;
		}//end of setCurrentParameters()

		//every filter's current settings back into the parameters
		public bool getCurrentParameters()
		{
			// The non-short-circuit & makes every get call run even after one returns false. The
			// result is true only when all eight return true.
			return tranAppletPara.getPreProcessingFilterData(a.ipp70)
				& tranAppletPara.getImageProcessingFilterData(a.ip70)
				& tranAppletPara.getReductionFilterData(a.rd70)
				& tranAppletPara.getSignatureFilterData(a.sf70)
				& tranAppletPara.getUnsupervisedFilterData(a.us70)
				& tranAppletPara.getBioFilterData(a.bf70)
				& tranAppletPara.getNeuralFilterData(a.nf70)
				& tranAppletPara.getNeuralNetData(a.nn70);
		}//end of getCurrentParameters()

		

		private void getParameters_BioFilter2()
		{
		}

		private void getParameters_NeuralFilter2()
		{
		}

		private void getParameters_NeuralNet2()
		{
		}
	}//end of class
	#endregion

	#region Batch70 high level function: BatchLayer Class:the middle layer
	internal class BatchLayer:BatchLayerLow
	{
		internal Batch70 a;
		internal Constant cst = new Constant();
		/// <summary>
		/// Each helper gets this layer. An exception is logged, and the helpers after the failing
		/// one stay unassigned.
		/// </summary>
		public BatchLayer (Batch70 a1):base(a1)
		{
			a = a1;
			try{
				abmta = new BatchLayerSave_abm70(this);
				abmbf = new BatchLayerFile(this);
				abmbc = new BatchLayerCompiler(this);
				abmbl = new BatchLayerLoad(this);
				abmbr = new BatchLayerRun(this);
				abmbdc = new BatchLayerDataCheck(this);
				abmbsw = new BatchLayerSW(this);

				abmbilFile = new abmBioLayerBioFile(a1.h70.getRichTextBox());


			}catch (Exception ex){
				appendText(ex.ToString()+"\n");
			}//end of try
		}//end of constructor
		
		public void setExecutionCode(int x)
		{
			bool b1 = false;
			// x is stored only if it appears in executionCodeValue. An unlisted code is ignored
			// silently and the previous code is kept. The loop goes on after a match and fetches
			// the array again on each pass.
			for(int i=0;i<a.getExecutionCodeValue().Length;i++){
				if(a.getExecutionCodeValue()[i]==x){
					b1=true;
				}//end of if
			}//end of for
			if(b1){
				((TransAppletParameters.TransAppletParametersData)tranAppletPara).executionCode = x;
			}//end of if
		}
		
		
		/// <summary>
		/// Steps run in a fixed order: printData, then the record, template, SW and ASW saves. The
		/// first one that returns false ends the save, and the files written by earlier steps are
		/// left in place.
		/// </summary>
		internal bool save(int i)
		{
			bool b1 = false;
			b1 = abmta.printData();

			if(!b1){
				return false;
			}//end of if

			b1 = abmbf.Com_recSave(i);
			if(!b1){
				return false;
			}//end of if
			
			b1 = abmbf.Com_recSaveTemplate(i);
			if(!b1){
				return false;
			}//end of if
			
			b1 = abmbf.Com_recSaveSW(i);
			if(!b1){
				return false;
			}//end of if
			
			b1 = abmbf.Com_recSaveASW(i);
			if(!b1){
				return false;
			}//end of if
			
			return b1;
		}//end of save
		
		internal bool open(int i)
		{
			// Each step must succeed before the next one runs. Every failure is logged with the
			// index, so the caller only sees false.
			bool b1 = abmbf.Com_recLoad(i);
			if(!b1){
				appendText("Open parameter files fail: "+i+"!\n");
				return false;
			}//end of if

			b1 = abmbf.Com_recLoadSW(i);
			if(!b1){
				appendText("Open BioFilter parameter files fail: "+i+"!\n");	
				return false;
			}//end of if
			
			if(canPrint){
				appendText(abmbf.sw);
			}//end of if

			b1 = abmbf.Com_recLoadASW(i);
			if(!b1){
				appendText("Open NeuralFilter parameter files fail: "+i+"!\n");	
				return false;
			}//end of if
			
			if(canPrint){
				// Only the first five characters of asw are printed, so asw must hold at least
				// five characters or Substring throws.
				appendText(abmbf.asw.Substring(0,5));
			}//end of if
			
			// The last step of opening is Com_recSaveA1, and its failure is reported as a template
			// file error.
			b1 = abmbf.Com_recSaveA1(i);
			if(!b1){
				appendText("Open Template files fail!\n");
				return false;
			}//end of if

			return true;
		}//end of open

		
		internal bool run()
		{
			bool b1 = false;
			// run is attempted only after a successful load. A failed load therefore also sets
			// batchStatus to 0, the same as a failed run.
			if(load()){
				b1 = abmbr.run(((TransAppletParameters.TransAppletParametersData)tranAppletPara).executionCode);
			}//end of if
			
			if(b1){
				((TransAppletParameters.TransAppletParametersData)tranAppletPara).batchStatus = 1;
			}else{
				((TransAppletParameters.TransAppletParametersData)tranAppletPara).batchStatus = 0;
			}//end of if
			
			return b1;
		}//end of run()


		#region Load data structure
		/// <summary>
		/// Order matters here. The checks and setBatchData come before the data check, and the
		/// filters are handed to the parameters before the window strings are applied.
		/// </summary>
		internal bool load()
		{
			bool b1;
			//Load records
			b1 = abmbc.check();
			if(!b1){
				return false;
			}//end of if

			b1 = abmbl.setBatchData();
			if(!b1){
				return false;
			}//end of if
			
			//Load template
			b1 = abmbdc.checkData();
			if(!b1){
				return false;
			}//end of if

			b1 = setCurrentParameters();
			if(!b1){
				return false;
			}//end of if
			// setText replaces the display content rather than appending to it.
			setText("Parameters loaded!\n");

			// When swStatus is false, b1 still holds true from setCurrentParameters, so the check
			// below passes. The advanced window step works the same way.
			if(abmbf.swStatus){
				b1 = abmbl.setSliddingWindow(abmbf.sw);
			}//end of if
			if(!b1){
				return false;
			}//end of if
			
			if(abmbf.aswStatus){
				b1 = abmbl.setAdvSliddingWindow(abmbf.asw);
			}//end of if
			if(!b1){
				return false;
			}//end of if
			
			return true;
		}//end of load()
		#endregion

		#region PARAMETERS
		public void parameters(int i)
		{
		}//end of parameters()
		
		//print values of the parameters on the screen 
		public void parameter1(int i)
		{
			appendText("Execution Code = "+((TransAppletParameters.TransAppletParametersData)tranAppletPara).executionCode+"\n");
		}//end of parameter 

		#endregion

	}//end of class 
	#endregion

	/// <summary>
	/// Keeps the batch reference passed in. bTrain and filelist are not assigned by the
	/// constructor.
	/// </summary>
	public class Batch70Action
	{
		private Batch70 a;
		private Bitmap bTrain;
		private string[] filelist;
		
		public Batch70Action(Batch70 a1)
		{
			a = a1;
		}
	}

	/// <summary>
	/// These are instance fields, not const, so each Constant object carries its own copies. The
	/// values are grouped in blocks of one thousand, one block per filter family.
	/// </summary>
	public class Constant
	{
		//filter constant
		
		//unsupervised		
		internal int Unsupervised_Matching1N=1001;		
		internal int Unsupervised_MatchingNN=1002;		
		internal int Unsupervised_MatchingNM2=1003;		
		
		//biofilter		
		internal int BioFilter_Matching1N=2001;		
		internal int BioFilter_MatchingNN=2002;		
		internal int BioFilter_MatchingNM2=2003;		
		internal int BioFilter_MatchingNM3=2004;		
		internal int BioFilter_MatchingNM4=2005;		
		
		//neuralfilter		
		internal int NeuralFilter_Matching1N=3001;		
		internal int NeuralFilter_MatchingNN=3002;		
		internal int NeuralFilter_MatchingNM2=3003;		
		internal int NeuralFilter_MatchingNM3=3004;		
		internal int NeuralFilter_MatchingNM4=3005;		
		
		//neuralnet		
		internal int NeuralNet_Matching1N=4001;		
		internal int NeuralNet_MatchingNN=4002;		
	}//end of class	
}//end of namespace 

#region BatchLayerFile

//-------------------------------Helper File Input/Ouput--------------------------------
//The following class handles the file input /output

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Every method catches all exceptions, logs a message through the message window and returns
	/// false. Only success returns true.
	/// </summary>
	internal class abmBioLayerBioFile
	{
		private Peldador.TransApplet70.Helper70.MessageWindow msg;
			
		public abmBioLayerBioFile(RichTextBox dis)
		{
			msg = new Peldador.TransApplet70.Helper70.MessageWindow(dis);
		}//end of constructor
		
		//save the feature file
		public bool save(string s, int i1, int i2, System.Text.StringBuilder  sb)
		{
			// The file is overwritten, not appended to. Two header lines come before the builder's
			// text.
			try{
				StreamWriter file1 = new StreamWriter(s, false);
				
				char c10 = (char)13;
				string sHead;
				// Each header value is followed by a carriage return and "\n". For example, i1=10
				// and i2=3 give "10\r\n5\r\n", because the second line holds i2+2.
				sHead = ""+i1+c10+"\n"+(i2+2)+c10+"\n";
				
				file1.Write(sHead+sb.ToString());
				file1.Close();
			}catch{
				appendText("Cannot write to file: "+s+"\n");
				return false;
			}//end of try
			return true;
		}//end of save
		
			
		//save output
		public bool save(string sFile, string sOutput)
		{
			try{
				// Replaces any existing file content with sOutput.
				StreamWriter output = new StreamWriter(sFile, false);
				output.Write(sOutput);
				output.Close();
			}catch{
				appendText("Cannot write to file: "+sFile+"\n");
				return false;
			}//end of try
			return true;
		}//end of save

		//open a file
		public bool openFile(string s)
		{
			try{
				// The path is handed to the operating system through Process.Start, so a document
				// opens in its associated program. Any failure gives false.
				System.Diagnostics.Process.Start(s);
			}catch{
				appendText("Open file fails!\n ");
				return false;
			}//end of try
			return true;
		}//end of openFile
	

		public bool setup(ref StreamReader input, string sFileName)
		{
			// The reader is returned through ref. On failure the caller's variable is left as it
			// was. A caller that gets true should pass the reader to cleanup.
			try{
				FileInfo aFile = new FileInfo(sFileName);
				input = aFile.OpenText();
			}catch{
				appendText("Cannot Open File: "+sFileName+"\n");
				return false;
			}//end of try
			return true;
		}//end of setup



		public bool cleanup(StreamReader input)
		{
			// Closing errors are logged and reported as false rather than thrown.
			try{
				input.Close();
			}catch{
				appendText("File not closed properly\n");
				return false;
			}//end of try
			return true;
		}//end of cleanup
		
		private void appendText(string s)
		{
			msg.appendText(s);
		}
	}//end of class
}//end of nameSpace
#endregion
