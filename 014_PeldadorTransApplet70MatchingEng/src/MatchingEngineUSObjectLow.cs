/*
 * Provides the base work for the matching engine: turning an ImageSignature into a template,
 * checking inputs before matching, and two N:M double loops. Compare_doubleLoop walks the get1()
 * arrays by index. Compare_doubleLoop_2007 walks the getList() lists with
 * Reset/EndOfList/CurrentItem/Advance cursors. Each double loop first stores both libraries in
 * private fields (a1_y/a2_y or a1_list/a2_list), so the inner loop always reads the library set up
 * by the most recent test step. Matches are counted in the shared countsum: query paths and
 * matched paths go to appendText1, scores and the final total to appendText2.
 */
using System;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.SignatureGenerator70;

namespace Peldador.TransApplet70.MatchingEngineUS70 
{
	/// <summary>
	/// Low level checks and double loop matching used by MatchingEngineUSObject.
	/// </summary>
	public class MatchingEngineUSObjectLow : MatchingEngineUSObjectData
	{	
		//Remark: Part 1 start
		
		//diagnostic prints, off by default
		private  bool debug=false;
		
		//constructor
		public MatchingEngineUSObjectLow(MatchingEngineUS abmbiln1):base(abmbiln1)
		{
		}
		
		//Remark: Part 1 end

		//Remark: Part 2 start
		
		//test
		
		protected  bool testTemplateVsLib(abmBioLayerBioTemplate trainTemplate, 
											abmBioLayerBioTemplate libTemplate)
		{
			int t=trainTemplate.getData().Length;
			int t1=libTemplate.getData().Length;
			
			int x2=t;
			
			return t==t1 && t==x2 ;
		}

		//Remark: Part 2 end
		
		//Remark: Part 3 start
		
		//match

		private abmBioLayerBioTemplateArray a2_y;
		/// <summary>
		/// testNN sets these two fields, and they must be set before Compare_doubleLoop_start reads
		/// them.
		/// </summary>
		private abmBioLayerBioTemplateArray a1_y;

		/// <summary>
		/// Fails if either array from the libraries' get1() is null.
		/// </summary>
		bool testBothArray()
		{
				if(a1_y==null) {appendText("Signature array 1 fails! \n");return false;}
		
		if(a2_y==null) {appendText("Signature array 1 fails! \n");return false;}
		return true;
			
			}

		/// <summary>
		/// testNN must succeed first, because it loads a1_y and a2_y, which the loop reads.
		/// </summary>
		protected bool Compare_doubleLoop(ImageLibrary a1_lib, ImageLibrary a2_lib)
		{	//step 1
			bool bb=testNN(a1_lib, a2_lib);
			if(!bb){return false;}
			if(debug)appendText("Test completed.\n");
			//step 2			
			return Compare_doubleLoop_start();		
		}

		//2007 start
		
		private SignatureList a1_list;
		/// <summary>
		/// Compare_doubleLoop_2007 sets both lists from getList() before the loops use them.
		/// </summary>
		private SignatureList a2_list;
		
		bool testBothArray_2007()
		{
			if(a1_list==null) {appendText("Signature array 1 fails! \n");return false;}
		
			if(a2_list==null) {appendText("Signature array 2 fails! \n");return false;}
			return true;
		}
		
		protected bool Compare_doubleLoop_2007(ImageLibrary a1_lib, ImageLibrary a2_lib)
		{	if(debug){appendText("1. test both lib.\n");}
			bool bb=testBothLib(a1_lib, a2_lib);
			if(!bb){return false;}
			if(debug){appendText("2. test both array.\n");}
			
			a1_list=a1_lib.getList();
			// A missing list gives a count of 0, used only in the debug output. The null case is
			// then rejected by testBothArray_2007.
			int a1N=a1_list==null?0:(int)a1_list.getN();
			if(debug)appendText("Array1: "+a1N+"\n");

			a2_list=a2_lib.getList();
			int a2N=a2_list==null?0:(int)a2_list.getN();
			if(debug)appendText("Array1: "+a2N+"\n");
					
			bb=testBothArray_2007();
			if(!bb){return false;}
			
			if(debug){appendText("3. test both array.\n");}
			// Both cursors are reset so that the length check compares the first item of each
			// list.
			a1_list.Reset();
			a2_list.Reset();
			bb=testTemplateVsLib(a1_list.CurrentItem(), a2_list.CurrentItem());
			if(!bb)
			{
				setText("Image Template MisMatch in N: M Matching:\n");
				appendText("a1.txt file: "+a1_list.getM()+"\n");
				appendText("a2.txt file: "+a2_list.getM()+"\n");
				return false;
			}
			
			
			if(debug)appendText("Test completed.\n");

			return Compare_doubleLoop_start_2007();		
		}

		//2007 end
		
		//test
		
		private bool testBothLib(ImageLibrary a1_lib, ImageLibrary a2_lib)
		{	
			if(a1_lib==null) {appendText("No Input data a1! \n");return false;}
			
			if(a2_lib==null) {appendText("No Input data a2! \n");return false;}
			return true;
		}
		
		//end of test

		//interior level 1 start
		
		private int countsum=0;
		
		//interior level 1 1
		private bool singleLoop_Start(int i, abmBioLayerBioTemplate x)
		{	try{
				abmBioLayerBioTemplate y;
				int count =0;
							// Writes the query's path first, then one path line for each match,
							// and an empty line at the end.
							appendText1(x.getDir()+x.getFileName());
				int loop=a2_y.getN();
				for(int j=0; j<loop; j++) {
				   y=a2_y.get(j);

					//filter
				   if(compareRecord(x, y))
				   {	
						int score = abmbiln.meLayer.abmbilnsc.getScoreUS(x, y, UnserpervisedScale);
					
					   if(score>=abmbiln.getThreshold()){
						   count++;
						   appendText1(y.getDir()+y.getFileName());					   
						// The score written to appendText2 comes from a second getScoreUS call on
						// the same pair.
						appendText2(""+abmbiln.meLayer.abmbilnsc.getScoreUS(x, y, UnserpervisedScale));
							}
				   }
				}
				countsum+=count;

				appendText1("");
				
				return true;
			}catch(Exception e){
				appendText(e.ToString()+"\n");
				return false;
				}
		}
		
		//2007 start
		
		
		//interior level 1 1
		private bool singleLoop_Start_2007(int i, abmBioLayerBioTemplate x)
		{	try{
				abmBioLayerBioTemplate y;
				int count =0;
				appendText1(x.getDir()+x.getFileName());
				
				// a2_list is a shared cursor that the previous query ran to its end. Without this
				// reset, every query after the first would find no candidates.
				a2_list.Reset();
				
				int loop=0;
				while(!a2_list.EndOfList()){	y=a2_list.CurrentItem(); 
				   //filter
				   if(compareRecord(x, y))
				   {	
						int score = abmbiln.meLayer.abmbilnsc.getScoreUS(x, y, UnserpervisedScale);
					
					   if(score>=abmbiln.getThreshold()){
						   count++;
						   appendText1(y.getDir()+y.getFileName());					   
						appendText2(""+abmbiln.meLayer.abmbilnsc.getScoreUS(x, y, UnserpervisedScale));
							}
				   }

				loop++;
				a2_list.Advance();
				}
				countsum+=count;

				appendText1("");
				
				return true;
			}catch(Exception e){
				appendText(e.ToString()+"\n");
				return false;
				}
		}
		
		//2007 end
	
		//interior level 1 function 2
		private bool Compare_doubleLoop_start()
		{	
			// Reset here so the total covers only this run.
			countsum=0;
			try{

					
				abmBioLayerBioTemplate x;
				int loop=a1_y.getN();
				for(int i=0; i<loop; i++){

				// Prints a newline every tenth query, when i is 9, 19, 29, and so on.
				if(i%10==9){	abmbiln.setText("\n");	}
				
				
				x=a1_y.get(i);
				
				//match with all patterns in the library
				bool flag=singleLoop_Start(i, x);
					// The first query whose inner loop throws ends the whole run with false, and
					// no total is written.
					if(!flag){return false;}
						
				}//for-i
	
			
			
			}catch(Exception e){
				appendText(e.ToString()+"\n");
				return false;
			}
			
			
				appendText2("Total Number of Matches = "+countsum);
				return true;
	

}
		
		//2007 start
		
		private bool Compare_doubleLoop_start_2007()
		{	
			// Reset here so the total covers only this run.
			countsum=0;
			try{

					
			
			// The cursor is reset so every run starts from the first query, even if a1_list was
			// walked before.
			a1_list.Reset();
			abmBioLayerBioTemplate x;
			int i=0;
			while(!a1_list.EndOfList()){  x=a1_list.CurrentItem(); 

				if(i%10==9){	abmbiln.setText("\n");	}
			
				bool flag=singleLoop_Start_2007(i, x);
					if(!flag){return false;}

			// i is counted by hand because the list is walked with a cursor, not an index, and the
			// every-tenth progress check needs it.
			i++;
			a1_list.Advance();
				}//while
				
	
			
			
			}catch(Exception e){
				appendText(e.ToString()+"\n");
				return false;
			}
			
			
				appendText2("Total Number of Matches = "+countsum);
				return true;
	

}
		
		//2007 end

	
	//	some general method

		//start
		
		//test
		protected bool test1N(ImageSignature sig)
		{
		// Runs checks 1 to 5 in order and logs the number of the one that fails. out63 is cleared
		// only when all checks pass.
		if(sig==null) {appendText("1. No Signature! \n");return false;}

		abmBioLayerBioTemplate x=
		 getAbmBioLayerBioTemplate(sig);
		
		if(x==null)
		{appendText("2. Signature convertion fails! \n");
		return false;}

		if(abmbiln.meLayer.imgLib==null)
		{appendText("3. No Image Library! \n");
		return false;}

		abmBioLayerBioTemplateArray y1;

		y1=abmbiln.meLayer.imgLib.get1();
		
		
			if(y1==null)
			{appendText("4. Image Library signature conversion fails! \n");
			return false;}
			if(debug)appendText("4. Lib: "+y1.getN()+"\n");

	
	//test
		bool bb=testTemplateVsLib(x, y1.get(0));
		if(!bb)
		{
			setText("5. Image Template MisMatch in 1: N Matching:\n");
	appendText("1 Length: "+x.getData().Length+"\n");
	appendText("N Length: "+y1.get(0).getData().Length+"\n");
			
			return false;
			}
		
		out63.clear();
		return true;
			
		}

	//Remark: Part 3 end

		//Remark: Part 4 start
		
		//test data
		
		protected bool testNN(ImageLibrary a1_lib, ImageLibrary a2_lib)
		{
			if(debug){appendText("1. test both lib.\n");}
			bool bb=testBothLib(a1_lib, a2_lib);
			if(!bb){return false;}
			
			if(debug){appendText("2. test both array.\n");}
			// Loads the get1() arrays into a1_y and a2_y for Compare_doubleLoop_start. A null
			// array is counted as 0 and then rejected.
			a1_y=a1_lib.get1();
			int a1N=a1_y==null?0:a1_y.getN();
			if(debug)appendText("Array1: "+a1N+"\n");

			a2_y=a2_lib.get1();
			int a2N=a2_y==null?0:a2_y.getN();
			if(debug)appendText("Array1: "+a2N+"\n");
					
			bb=testBothArray();
			if(!bb){return false;}
			
			if(debug){appendText("3. test both array.\n");}
			// Only the first elements are compared, so both libraries are assumed to have uniform
			// template lengths.
			bb=testTemplateVsLib(a1_y.get(0), a2_y.get(0));
			if(!bb)
			{
				setText("Image Template MisMatch in N: M Matching:\n");
				appendText("a1.txt file: "+a1_y.get(0).getData().Length+"\n");
				appendText("a2.txt file: "+a2_y.get(0).getData().Length+"\n");
				return false;
			}

			return true;		
		}
		
		//Remark: Part 4 end
		
		
		
		//Remark	pt 4 start
		
		//match

		protected abmBioLayerBioTemplate getAbmBioLayerBioTemplate(ImageSignature sig)
		{
			// sig is dereferenced at once, so callers check it for null first.
			int[] ii=sig.getSignatureAttributes();
			
			string dir=sig.getImagePath();
			string file=sig.getImageName();
			string ID=sig.getID();
			
			string x=sig.getImageX();
			string y=sig.getImageY();
			
			string w=sig.getImageW();
			string h=sig.getImageH();
			
			// The template is sized from the attribute array and filled from it. The path, name,
			// ID and box strings are copied as given.
			abmBioLayerBioTemplate x3= new abmBioLayerBioTemplate(ii.Length);
			x3.set(ii);
			x3.setDir(dir);
			x3.setFileName(file);
			x3.setID(ID);
			x3.setImageX(x);
			x3.setImageY(y);
			x3.setImageW(w);
			x3.setImageH(h);
			
			return x3;
		}

		//remark: pt 4 end		
}
}
