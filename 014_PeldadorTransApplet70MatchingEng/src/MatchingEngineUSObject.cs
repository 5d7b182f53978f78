/*
 * Runs the unsupervised matching of image signatures: one query against the loaded image library
 * (1:N), one signature against another (1:1), and two libraries against each other (N:M) with the
 * results written to files. Each query signature is first turned into a template by the base
 * class. A candidate must pass compareRecord before it is scored with getScoreUS, and it counts as
 * a match when its score is at or above abmbiln.getThreshold(). The 1:N and 1:1 paths clear the
 * shared out63 result set and fill it through outputRecord. The N:M path must call open before
 * matching and close afterwards.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.SignatureGenerator70;

namespace Peldador.TransApplet70.MatchingEngineUS70 
{
	/// <summary>
	/// Implements: MatchingEngineUSObject extends MatchingEngineUSObjectLow {} 
	/// </summary>
	public class MatchingEngineUSObject: MatchingEngineUSObjectLow
	{
		//instance data algorithm
		//Remark: Part 1 start

		//instance


		private  bool canPrint=false;

		/// <summary>
		/// Holds the last query template from the 1:1 methods, and each outer record in Compare1.
		/// Methods that declare a local x hide this field.
		/// </summary>
		internal abmBioLayerBioTemplate x;
		/// <summary>
		/// Compare1 keeps its libraries here: y holds a1_lib's array, y1 and y2 hold the two parts
		/// of me.imgLib.
		/// </summary>
		internal abmBioLayerBioTemplateArray y;
		internal abmBioLayerBioTemplateArray2 y2;
		internal abmBioLayerBioTemplateArray y1;

		//Remark: Part 1 end

		//Remark: Part 2 start
		
		//constructor
		
		public MatchingEngineUSObject(MatchingEngineUS abmbiln1):base(abmbiln1)
		{
		}
		
		//test
		private  bool testTemplateVsLib(abmBioLayerBioTemplate trainTemplate, 
											abmBioLayerBioTemplate libTemplate)
		{
			// The result reduces to comparing the two data lengths, because x2 is a copy of t.
			int t=trainTemplate.getData().Length;
			int t1=libTemplate.getData().Length;
			
			int x2=t;
			
			return t==t1 && t==x2 ;
		}
		
		
		//Remark: Part 2 end
		
		//Remark 2007 
		
		
		//main method
		public bool match_1ToN(ImageSignature sig)
		{
			//gc
			try{
				
				//work
				bool retValue=neuralFilterMatch_1ToN_2007(sig);
				//free memory
				GC.Collect();
				
				// GC.Collect runs only when matching returns normally. When it throws, the
				// exception text is logged and false is returned.
				return retValue;
				}catch(Exception e){
				appendText(e.ToString()+"\n");
				return false;
				}
		}

		
		public bool neuralFilterMatch_1ToN_2007(ImageSignature sig)
		{	int count=0;
			int sum=0;
			
			
			//check
			
			//for position position
			int p=0;
			
			try{
				// Cleared before any check, so a call that fails early leaves out63 empty instead
				// of holding the previous query's results.
				out63.clear();
				// p records how far the method got. The catch block prints it, so "Error Position:
				// 5" means the failure came after the library was read but before the template
				// check passed.
				p=1;
				if(sig==null) {appendText("No Signature! \n");return false;}
				
				abmBioLayerBioTemplate x=getAbmBioLayerBioTemplate(sig);
				
				p=2;
				if(x==null)
				{appendText("Signature convertion fails! \n");
				return false;}
				
				appendText(""+x.getDir()+x.getFileName()+"\n");
				
				
				
				p=3;
				
				if(abmbiln.meLayer.imgLib==null)
				{appendText("No Image Library! \n");
				return false;}
				
				p=4;
				
				SignatureList hc=abmbiln.meLayer.imgLib.getList();
				
				if(hc==null)
				{appendText("Image Library fails! \n");
				return false;}		
				
				if(canPrint)appendText("2. Lib: "+hc.getN()+"\n");
				
				
				count=0;
				
				
			
				p=5;
				// Only the first library item is compared with the query. All items are assumed to
				// share its data length.
				hc.Reset();
				//test
				bool bb=testTemplateVsLib(x, hc.CurrentItem());
				if(!bb)
				{
					setText("Image Template MisMatch in 1: N Matching:\n");
					appendText("1 Length: "+x.getData().Length+"\n");
					appendText("N Length: "+hc.getM()+"\n");
				return false;
				}
					
				//match
				p=6;
				
				// The list is a shared cursor, so it must be reset again here; otherwise the loop
				// would start wherever the length check left it.
				hc.Reset();
				
					while(!hc.EndOfList()){
						
					 abmBioLayerBioTemplate  y=hc.CurrentItem();
					
					//match
					if(compareRecord(x, y))
					{	
							int score = abmbiln.meLayer.abmbilnsc.getScoreUS(x, y, UnserpervisedScale);
						
						// The threshold is inclusive. With a threshold of 70, a score of exactly
						// 70 is recorded.
						if(score>=abmbiln.getThreshold()){
							count++;
							
							outputRecord(y.getDir(), y.getFileName(), y.getID(), score,
							y.getImageX(), y.getImageY(), y.getImageW(), y.getImageH());
							
							
							appendText(y.getID()+" "+y.getFileName()+"\n"+
									score+"\n");
									
						}
					}
				
				hc.Advance();
				//end of while
				}
						
				// Only one query runs, so sum ends up equal to count.
				sum+=count;
				appendText("Total Number of Matches = "+sum+"\n");

			}catch(Exception e){
				appendText("Error Position: "+p+"\n"+e.ToString()+"\n");
				return false;
			}
			return true;
			
		}
		
		
		
		
		
		
		/// <summary>
		/// Array-based 1:N matching. It searches the primary array from get1() and, when one
		/// exists, the secondary array from get2(), so the total counts matches from both.
		/// </summary>
		public bool match_1ToN_OLD(ImageSignature sig)
		{	int count=0;
			int sum=0;
			
			
			//test part
			bool bb=test1N(sig);
			// test1N checks the signature, the library and the template length, and clears out63
			// before returning true.
			if(!bb){return false;}
	
			//position
			int p=0;
			try{
				
			//match part
			abmBioLayerBioTemplate x=getAbmBioLayerBioTemplate(sig);

			// p stays 0 until the array size is read, so an error printed with position 0 came
			// from converting or fetching.
			abmBioLayerBioTemplateArray y=abmbiln.meLayer.imgLib.get1();
			
			
			out63.clear();

			int n=y.getN();
	p=7;
			//first part
			for(int j=0; j<n; j++)
			{
				//match
				abmBioLayerBioTemplate z=y.get(j);
				if(compareRecord(x, z))
				{	
						int score = abmbiln.meLayer.abmbilnsc.getScoreUS
						(x, z, UnserpervisedScale);
					
					if(score>=abmbiln.getThreshold()){
						count++;
						
						outputRecord(z.getDir(), z.getFileName(), z.getID(), score,
						z.getImageX(), z.getImageY(), z.getImageW(), z.getImageH());
						
						
						appendText(z.getID()+" "+z.getFileName()+"\n"+
						score+"\n");
					}
				}
			}
			
			//second part
			abmBioLayerBioTemplateArray2 y2=abmbiln.meLayer.imgLib.get2();
			//test null
			if(y2!=null)
			{	
				int len=y2.getNumberOfElement();
				for(int j=0; j<len; j++)
				{
					abmBioLayerBioTemplate z=y2.getSignature(j);
					//filter
					if(compareRecord(x, z))
					{
						int score = abmbiln.meLayer.abmbilnsc.getScoreUS
						(x, z, UnserpervisedScale);
												
					if(score>=abmbiln.getThreshold()){
						count++;
							outputRecord(z.getDir(), z.getFileName(), z.getID(), score,
							z.getImageX(), z.getImageY(), z.getImageW(), z.getImageH());
						
						
							appendText(z.getID()+" "+z.getFileName()+"\n"+
							score+"\n");
					}
					}
				}
			}
						
				sum+=count;
				appendText("Total Number of Matches = "+sum+"\n");

			}catch(Exception e){
				appendText("Error Position: "+p+"\n"+e.ToString()+"\n");
				return false;
			}
			return true;
			
			
		}
		
	
	//	some general method

		public Results_1N.Results_1N match_1To1(ImageSignature sig, ImageSignature sig1)
		{
			// The long score is dropped. Callers read the score from the single record added to
			// out63.
			match_1To1_long(sig, sig1);
			
			return out63;
			
		}
		
		/// <summary>
		/// Returns -1 on a missing signature, a failed conversion or an exception. Otherwise it
		/// returns the score, or 0 when the pair fails compareRecord or scores below the threshold.
		/// </summary>
		private long match_1To1_long(ImageSignature sig, ImageSignature sig1)
		{
		abmBioLayerBioTemplate x;
		long totalScore=0;
		
		//check
		out63.clear();
		try{

			if(sig==null) {appendText("No Signature! \n");return -1;}
		
			if(sig1==null) {appendText("No Signature! \n");return -1;}
		
		
		x=getAbmBioLayerBioTemplate(sig);
		if(x==null)
		{appendText("Signature convertion fails! \n");
		return -1;}
		
		appendText(""+x.getDir()+x.getFileName()+"\n");
		
			// Saves the query template in the field x.
			this.x=x;
		
		//match	
			abmBioLayerBioTemplate x1=getAbmBioLayerBioTemplate(sig1);
				
				//filter
				if(compareRecord(x, x1))
				{	
					totalScore=abmbiln.meLayer.abmbilnsc.getScoreUS(x, x1, UnserpervisedScale);
					
					// A below-threshold score is forced to 0 but still recorded. For example, a
					// score of 40 against a threshold of 70 adds a record with score "0".
					if(totalScore>=abmbiln.getThreshold()){
						
												appendText(x1.getID()+" "+x1.getFileName()+"\n"+
						totalScore+"\n");
					}
					else {totalScore=0;}
					
					// A record is added only when compareRecord passes, so out63 is empty for a
					// filtered-out pair.
					outputRecord(x1.getDir(), x1.getFileName(), x1.getID(), 
					totalScore,
							x1.getImageX(), x1.getImageY(), x1.getImageW(), x1.getImageH());

				}
		}catch(Exception e){
				appendText(e.ToString()+"\n");
				return -1;
			}
				return totalScore;
		}
		
		
		
		

		/// <summary>
		/// Appends one entry to each of the eight parallel lists in out63. All eight must grow
		/// together, so index k in every list describes the same match.
		/// </summary>
		internal void outputRecord(string matchingDir, string matchingFileName, 
		string matchingID, long matchingScore, string x, string y, string w, string h)
		{
			out63.addImagePath(matchingDir);
			out63.addImageName(matchingFileName);
			out63.addImageID(matchingID);
			out63.addScore(""+ matchingScore);

			out63.addX(""+ x);
			out63.addY(""+ y);
			out63.addW(""+ w);
			out63.addH(""+ h);
		}


		/// <summary>
		/// Unlike match_1To1, this does not clear or fill out63. The score comes from
		/// compareRecord_Diagnosis at the given iLevel, and failures give -1.
		/// </summary>
		public long match_1To1_Diagnosis(ImageSignature sig, ImageSignature sig1, int iLevel)
		{
		abmBioLayerBioTemplate x;
		long totalScore=0;
		
		//check
		try{

			if(sig==null) {appendText("No Signature! \n");return -1;}
		
			if(sig1==null) {appendText("No Signature! \n");return -1;}
		
		
	
		x=getAbmBioLayerBioTemplate(sig);
		if(x==null)
		{appendText("Signature convertion fails! \n");
		return -1;}
		
		
		this.x=x;
		
		//match	
			abmBioLayerBioTemplate x1=getAbmBioLayerBioTemplate(sig1);
			
			
			if(x1==null)
		{appendText("Signature convertion fails! \n");
		return -1;}
		
			totalScore=compareRecord_Diagnosis(x, x1, iLevel);

		}catch(Exception e){
			appendText(e.ToString()+"\n");
			return -1;
		}
		
			return totalScore;
		}
		
		
		

		/// <summary>
		/// Returns the live shared result set, so a later match call clears and refills what the
		/// caller holds.
		/// </summary>
		public Results_1N.Results_1N getOutput()
		{
		return out63;
		
		}



	//Remark 2007 end		





		//Remark	job level 1 part 7 start


		
		public  bool match_NToM(
			ImageLibrary a1_lib, ImageLibrary a2_lib, 
				string fnb
				)
		{
			
			// A new StringBuilder is put in sb for each N:M run.
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");
				sb=new System.Text.StringBuilder();
				
				bool bb=open(fnb);
				if(!bb)
				{	bb=close();
					return false;}
				
				//Remark 2007
				//match	
				
				if(isVersion2007)
				{
					// isVersion2007 picks the cursor-based loop over the lists from getList();
					// otherwise the index-based loop over the get1() arrays runs.
					bb=Compare_doubleLoop_2007(a1_lib, a2_lib);
				}
				else
				{
					bb=Compare_doubleLoop(a1_lib, a2_lib);
				}
							
				if(!bb)
				{	bb=close();
					return false;}
				
				appendText(fnb+" generated!\n");
				
				//output
				
				bb=close();
				if(!bb)
				{
					return false;
				}
				
				return true;
				
				
			}
		
		
		//level 1
		public bool  Compare1(ImageLibrary a1_lib)
		{
			
		// Compares every record of a1_lib (N) with every record of me.imgLib, both its primary and
		// its secondary part. For each query, matching paths are written through appendText1.
		int count=0;
		int sum=0;
		
		if(( me.imgLib)==null) {appendText("No Image Library! \n");return false;}
				
		
		y1=me.imgLib.get1();
				
		y=a1_lib.get1();
		
				
		if(y==null)
		{appendText("Image Library fails! \n");
		return false;}
	
		if(y1==null)
		{appendText("Input file fails! \n");
		return false;}
		
		int N=y.getN();
		int M=y1.getN();
		
		if(canPrint)appendText("2. Lib: "+y.getN()+"\n");
		
		
				
		//test
		bool bb=testTemplateVsLib(y.get(0), y1.get(0));
		if(!bb)
		{
		setText("Image Template MisMatch in N: M Matching:\n");
	appendText("N Length: "+y.get(0).getData().Length+"\n");
	appendText("M Length: "+y1.get(0).getData().Length+"\n");
			return false;
		}
			

			// The bare catch turns any exception in the loops into the same out-of-bound message
			// and a false result.
			try{
		for(int i=0; i<N; i++)
		{	if(i%100==0){	abmbiln.setText(""+i+"\n");		}
			// This assigns the field x, not a local variable.
			x=y.get(i);
			count=0;
					// The character added after the path is Convert.ToChar(30 + i/100), so it
					// changes once every 100 queries.
					appendText1((x).getDir()+x.getFileName()
					+
					Convert.ToChar(30+i/100)+"\n");
			for(int j=0; j<M; j++)
			{
			abmBioLayerBioTemplate z=y1.get(j);
				if(compareRecord(x, z))
				{
					int score = abmbiln.meLayer.abmbilnsc.getScoreUS
					(x, z, UnserpervisedScale);
			
				if(score>=abmbiln.getThreshold()){
					count++;
				appendText1(z.getDir()+z.getFileName());
				
				score = abmbiln.meLayer.abmbilnsc.getScoreUS
					(x, z, UnserpervisedScale);
					}
				}
			}
			
			// The secondary part is fetched again for each query and may be null, in which case
			// only the primary array is searched.
			y2=me.imgLib.get2();
			if(y2!=null)
			{	int k=y2.getNumberOfElement();
				
				for(int j=0; j<k; j++)
				{
				abmBioLayerBioTemplate z=y2.getSignature(j);
				
				if(compareRecord(x, z))
				{
					int score = abmbiln.meLayer.abmbilnsc.getScoreUS
						(x, z, UnserpervisedScale);
					
				if(score>=abmbiln.getThreshold()){
					count++;
				appendText1(z.getDir()+z.getFileName());
				
				score = abmbiln.meLayer.abmbilnsc.getScoreUS
					(x, z, UnserpervisedScale);
					}
				}
				
			}
			
			}
					// An empty line ends each query's group in the output.
					appendText1("");
				sum+=count;

			}
		
		
		
		}
		catch
		{
			appendText("N:M Matching: Array Index Out Of Bound!\n");
			return false;
		}
		
		
			appendText1("Total Number of Matches = "+sum);
		

		return true;
		}
		
		
		/// <summary>
		/// Opens three outputs from one name. For "out.txt", abmf opens "out.txt", abmf1 opens
		/// "out.htm" and abmf2 opens "out.html". With no extension the whole name is the base.
		/// </summary>
		internal bool open(string fnb)
		{
			bool bb;

			bb = abmf.open(fnb);
			if(!bb){return false;}
			
			// The extension length is subtracted to get the base name. The k<0 guard falls back to
			// the full length.
			int k=fnb.Length-System.IO.Path.GetExtension(fnb).Length;
			if(k<0){k=fnb.Length;}

			string fnb2=fnb.Substring(0, k)+".htm";
			
			// If this open fails, abmf is already open and is left for the caller's close.
			bb = abmf1.open(fnb2);
			if(!bb){return false;}
			
			// Both HTML files get their opening tags here, and close writes the matching closing
			// tags.
			abmf1.print("<html>");
			abmf1.print("<body>");
			
			string fnb22=fnb.Substring(0, k)+".html";
			
			bb = abmf2.open(fnb22);
			if(!bb){return false;}

			abmf2.print("<html>");
			abmf2.print("<body>");
			
			return true;
		}

		
		
		
		
	
		/// <summary>
		/// Closes all three outputs even if an earlier one fails. It returns true only when all
		/// three closes succeed.
		/// </summary>
		internal bool close()
		{
			bool b1 = abmf.outputClose();	
			abmf1.print("</body>");
			abmf1.print("</html>");
			bool b2 = abmf1.outputClose();
				
			abmf2.print("</body>");
			abmf2.print("</html>");

			bool b3 = abmf2.outputClose();
						
			
			if(b1 && b2)
			{
				return b3;
			}
			return false;
			
		}

		//remark: level 1, part 7 end


}

}
