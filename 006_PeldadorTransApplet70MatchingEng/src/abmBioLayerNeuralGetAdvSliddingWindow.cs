/*
 * Builds training data for neural gap arrays from pairs of matching templates, then loads that
 * data into those arrays. run loads the samples, allocates advSWArray and advSWArray_percent, and
 * has getAdvSWCompare call compareAdvRecord once for each matched pair, filling one row per pair.
 * Column 0 of a row holds the mean of the two first values, and every other column holds a
 * difference measure for that position. get_gap_array and get_gap_array_Scaled then feed each
 * column against column 0 into the four gap arrays held on p. batchRun skips the matching step and
 * reuses rows that are already in advSWArray.
 */
using System;
using System.Text;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	
	internal class abmBioLayerNeuralGetAdvSliddingWindow:abmBioLayerBioGetSliddingWindow
	{
		
		private MatchingEngineTraingLayer p;
		private bool canPrint;
		
		// Data and Statistics Collection
		public int[][] advSWArray;
		public int[][] advSWArray_percent;
		/// <summary>
		/// Index of the next free row; compareAdvRecord increases it only after a row has been
		/// written without an exception.
		/// </summary>
		private int iAdvArray;
		
		private StringBuilder sb = new StringBuilder();
		
		public abmBioLayerNeuralGetAdvSliddingWindow(MatchingEngineTraingLayer p1):base(p1)
		{
			p = p1;
		}
		
		/// <summary>
		/// Allocates zeroed row storage and resets iAdvArray before any comparison runs, then
		/// replaces all four gap arrays on p with new ones using the same interval count and size.
		/// </summary>
		private void  init_Adv(int Ninterval, int Nsize)
		{
			advSWArray = new int[N1*2][];
			advSWArray_percent=new int[N1*2][];
			for (int i = 0; i < advSWArray.Length; i++)
			{
				advSWArray[i] = new int[M];
				advSWArray_percent[i]=new int[M];
			}
			
			if(canPrint)
				appendText("Ninterval, NSie = "+Ninterval+" "+Nsize+"\n");
			
			iAdvArray = 0;
			
			p.abmtga=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga1=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga.setSize(Nsize);
			p.abmtga1.setSize(Nsize);
			
			p.abmtga_Scaled=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga1_Scaled=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga_Scaled.setSize(Nsize);
			p.abmtga1_Scaled.setSize(Nsize);
		}

		/// <summary>
		/// Rebuilds only the gap arrays and resets iAdvArray; it leaves advSWArray as it is, so the
		/// rows must already be filled, as run fills them.
		/// </summary>
		private void init_AdvBatch(int Ninterval, int Nsize)
		{
			
			if(canPrint)
				appendText("Ninterval, NSie = "+Ninterval+" "+Nsize+"\n");
			
			iAdvArray = 0;
			
			p.abmtga=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga1=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga.setSize(Nsize);
			p.abmtga1.setSize(Nsize);
			
			p.abmtga_Scaled=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga1_Scaled=new abmBioLayerNeuralGapArray(M,Ninterval,p.a.msg);
			p.abmtga_Scaled.setSize(Nsize);
			p.abmtga1_Scaled.setSize(Nsize);
		}

		
		private void  print_AdvArray()
		{
			appendText("\nAdvanced SW Array\n");
			for (int i = 0; i < advSWArray.Length; i++)
			{
				for (int j = 0; j < M; j++)
				{
					appendText(advSWArray[i][j]+" ");
				}
				appendText("\n");
			}
		}
		
		/// <summary>
		/// The order matters: getData must succeed, then init, then init_Adv allocates the rows
		/// that getAdvSWCompare fills, and only then can the gap arrays be built from those rows.
		/// </summary>
		public bool run(string s1,string s2, int Ninterval, int Nsize)
		{
			sSample = s1;
			sSampleTruth = s2;
			
			appendText("Training Neural Filter!\n");
			sb=new StringBuilder();
			bool b = getData();
			if (!b)
				return false;
			init();
			if(canPrint)
				appendText(" NInterval, Nsize = "+Ninterval+" "+Nsize+"\n");
			init_Adv(Ninterval, Nsize);
			b = getAdvSWCompare();
			if (!b)
				return false;
			
			if(canPrint)print_AdvArray();
			
			get_gap_array();
			get_gap_array_Scaled();
			appendText("\nNeural Filter Training Completed!\n");
			return true;
		}

		/// <summary>
		/// Needs advSWArray to be filled already, because it never allocates or compares; it only
		/// rebuilds the gap arrays from the existing rows.
		/// </summary>
		public bool batchRun(int Ninterval, int Nsize)
		{
			init_AdvBatch(Ninterval, Nsize);
			
			if(canPrint)print_AdvArray();
			
			get_gap_array();
			get_gap_array_Scaled();
			appendText("\nNeural Filter Training Completed!\n");
			return true;
		}

		
		/// <summary>
		/// For each template it takes its candidate names, and for each candidate it scans all N
		/// templates. Every template whose name matches adds one row, so a single candidate can
		/// produce several rows.
		/// </summary>
		public bool getAdvSWCompare()
		{
			if (canPrint)
				appendText("getSWCompare!\n");
			int i, j, count=0;
			int TotalCount = 0;
			
			abmBioLayerBioTemplate c2 ;
			string[] a1;
			
			string s1, s2,s21;
			int num = 0;
			
			for (i = 0; i < N; i++)
			{
				x = y.get(i);
				
				count=0;
				
				// Clears the display every 10 templates so the progress text does not keep
				// growing.
				if ((i%10)==0)
					setText("");
				appendText(""+i+": "+x.getFileName()+"\n");
				
				s1=x.getFileName();
				a1 = getCandidateList(s1);
				num=a1.Length;
				if(canPrint)
					appendText("\tK = "+num+"\n");
				
				for (int ii=0;ii<num;ii++)
				{
					s2=a1[ii];
					
					for (j = 0; j < N; j++)
					{
						c2 = y.get(j);
						s21=c2.getFileName();
						if (match(s2,s21))
						{
							count++;
							if (canPrint)
							{
								appendText("\t" + s2);
								appendText(" " + count + "\n");
							}
							
							compareAdvRecord(x, c2);
						}
					}
				}
				
				TotalCount += count;

				// A template with no matches adds no rows, which only lowers TotalCount.
				if (count == 0)
				{
					if (canPrint)
						appendText("\tNo Match\n");
				}
			}
			appendText("Number of Matches = " + TotalCount+"\n");
			return true;
		}
		
		
		/// <summary>
		/// Chooses the distance rule from bound_type[k]; values 0 and 1 and 2 each pick their own
		/// rule, and any other value falls back to the plain difference.
		/// </summary>
		private int compareIntAdv(int i1, int i2, int k, int array_type)
		{
			int b_type = bound_type[k];
			if(b_type == 0)
				return compareInt0Adv(i1,i2,k, array_type);
			if(b_type == 1)
				return compareInt_xAdv(i1,i2,k, array_type);
			if(b_type == 2)
				return compareInt_yAdv(i1,i2,k, array_type);
			return compareInt0Adv(i1,i2,k,array_type);
		}
		
		/// <summary>
		/// type 0 gives the absolute difference; any other type gives that difference as a
		/// percentage of the pair's mean. Example: 30 and 10 give jj=20 and sum=40, so
		/// 20*200/40=100.
		/// </summary>
		private int compareInt0Adv(int i1, int i2, int k, int type)
		{
			int jj = System.Math.Abs(i1 - i2);
			
			int ii;
			int sum = i1+i2;
			// A sum of zero or below gives 0 instead of dividing by zero.
			if(sum > 0)
				ii = jj*200/sum;
			else
				ii = 0;
			
			if(type == 0)
				return jj;
			else
				return ii;
		}
		
		/// <summary>
		/// Like compareInt0Adv, but the difference is the smaller of |i1-i2| and |i1+i2-72|.
		/// Example: 70 and 5 give 65 and 3, so jjj=3, and the percentage is 3*200/75=8.
		/// </summary>
		private int compareInt_xAdv(int i1, int i2, int k, int type)
		{
			int jj =System.Math.Abs(i1 - i2);
			int jj1 =System.Math.Abs(i1-72+i2);
			
			int jjj = System.Math.Min(jj, jj1);
			int ii;
			int sum = i1+i2;
			if(sum > 0)
				ii = jjj*200/sum;
			else
				ii = 0;
			
			if(type == 0)
				return jjj;
			else
				return ii;
		}
		
		/// <summary>
		/// Same as compareInt_xAdv except that the alternative distance uses 93 in place of 72.
		/// </summary>
		private int compareInt_yAdv(int i1, int i2, int k, int type)
		{
			int jj =System.Math.Abs(i1 - i2);
			int jj1 = System.Math.Abs(i1-93+i2);
			
			int jjj = System.Math.Min(jj, jj1);
			int ii;
			int sum = i1+i2;
			if(sum > 0)
				ii = jjj*200/sum;
			else
				ii = 0;
			
			if(type == 0)
				return jjj;
			else
				return ii;		
		}
		
		
		// Two SW comparison
		private int compareIntAdv(int i1, int i2, int j1, int j2, int k, int type)
		{
			int jj_width1 = System.Math.Abs(i1-i2);
			int jj_height1 = System.Math.Abs(i1-j2); 
			
			int jj_width=System.Math.Min(jj_width1,jj_height1);
			
			int jj_height2 = System.Math.Abs(j1-j2); 
			int jj_width2 = System.Math.Abs(j1-i2);
			
			int jj_height=System.Math.Min(jj_height2,jj_width2);
			int ii_width,ii_height;
			
			int sum = i1+i2;
			int jj1 = System.Math.Abs(i1-i2);
			if(sum > 0)
				ii_width = jj1*200/sum;
			else
				ii_width = 0;
			
			sum = j1+j2;
			 jj1 = System.Math.Abs(j1-j2);
			if(sum > 0)
				ii_height = jj1*200/sum;
			else
				ii_height = 0;
			
			if(type == 0)
				return jj_width;
			if(type == 1)
				return jj_height;
			if(type == 2)
				return ii_width;
			if(type == 3)
				return ii_height;
			
			// Any type outside 0 to 3 gives 0.
			return 0;
		}
		
		
		// Get one record
		private bool compareAdvRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
		{
			int i1;
			int i2;
			int j1;
			int j2;
			int thres;
			bool flag = true;
			
			// The first loop stops at whichever is shorter, M or bound_type.
			int len_bound_type = bound_type.Length;
			int k = 0;
			
			
			
			try
			{
				for (k = 0; (k < M) && (k < len_bound_type) && flag == true; k++)
				{
					thres = bound_type[k];
					if (thres != 3)
					{
						i1 = c1.get(k);
						i2 = c2.get(k);
						// Only need to do compare once, do compare for the first item correct
						if (k == 0)
						{
							// Column 0 stores the integer mean of the first values in both arrays.
							// The gap arrays use it as their x value, and the row filters treat a
							// value of 0 there as an unused row.
							advSWArray[iAdvArray][0] = (i1 + i2) / 2;
							advSWArray_percent[iAdvArray][0] = (i1 + i2) / 2;
						}
						else
						{
							advSWArray[iAdvArray][k] = compareIntAdv(i1, i2, k, 0);
							advSWArray_percent[iAdvArray][k] = compareIntAdv(i1, i2, k, 1);

						}
					}
				}
				
				// Two dimensions window at k and k+1
				for (k = 0; (k < M - 1) && flag == true; k++)
				{
					thres = bound_type[k];
					if (thres == 3)
					{
						i1 = c1.get(k);
						i2 = c2.get(k);
						j1 = c1.get(k+1);
						j2 = c2.get(k+1);
						
						advSWArray[iAdvArray][k] = compareIntAdv(i1, i2, j1,j2,k, 0);
						advSWArray[iAdvArray][k+1] = compareIntAdv(i1, i2, j1,j2, k, 1);
						advSWArray_percent[iAdvArray][k] = compareIntAdv(i1, i2, j1,j2,k, 2);
						advSWArray_percent[iAdvArray][k+1] = compareIntAdv(i1, i2, j1,j2, k, 3);
						k++;
					}
				}
				
				// Increased only after both loops finish, so an exception leaves the row count
				// unchanged, although any columns already written stay in that row.
				iAdvArray++;
			}
			catch (System.IndexOutOfRangeException e)
			{
				appendText(e.ToString() + "\n");
				appendText("Horizontal Array size M = "+M+" Current Index k = "+k+"\n"); 
				appendText("Vertical Array size = "+advSWArray.Length+" Current Index  = "+iAdvArray+"\n"); 
				return false;
			}
			return flag;
		}
		
		/// <summary>
		/// Looks only at positive column-0 values, so unused zero rows are ignored; returns 0 if no
		/// row is positive.
		/// </summary>
		int getMax()
		{
			int L = advSWArray.Length;
			int max=0;
			for (int jj = 0; jj < L; jj++)
			{
				if(advSWArray[jj][0] > 0 && advSWArray[jj][0] > max)
					max = advSWArray[jj][0];
			}
			return max;
		}
		
		/// <summary>
		/// Returns 1000000 if no row has a positive column-0 value.
		/// </summary>
		int getMin()
		{
			int L = advSWArray.Length;
			int min=1000000;
			for (int jj = 0; jj < L; jj++)
			{
				if(advSWArray[jj][0] > 0 && advSWArray[jj][0] < min)
					min = advSWArray[jj][0];
			}
			return min;
		}
		
		/// <summary>
		/// Works like get_gap_array, but every y value is raised by p.iNeuralFilterPercent percent
		/// before it is stored. Example: with 20 percent, 50 becomes 50*120/100=60.
		/// </summary>
		void get_gap_array_Scaled()
		{
			int Nrow = M;
			int L = advSWArray.Length;
			
			int max = getMax();
			int min =getMin();
			
			if(canPrint)appendText("max = "+getMax()+"  min = "+getMin()+"\n");
			
			// Column 0 is the x value, so only columns 1 to M-1 get their own gap array slot.
			for (int k = 1; k <= Nrow - 1; k++)
			{
				if(canPrint)
				{
					appendText("k = "+k+" -----------------\n");
					appendText(".");
				}
				
				p.abmtga_Scaled.init(k,max,min);
				p.abmtga1_Scaled.init(k,max,min);
				if(canPrint)
					appendText("\n");
				for (int i = 0; i < L; i++)
				{
					int xx = advSWArray[i][0];
					int yy = advSWArray[i][k]*(100+p.iNeuralFilterPercent)/100;
					// Rows whose mean is zero or below are skipped for both arrays. The percent
					// array takes its x value from advSWArray_percent column 0, which holds the
					// same mean.
					if(xx <= 0)
						continue;
					p.abmtga_Scaled.set(k, xx,yy);
					
					int xx1 = advSWArray_percent[i][0];
					int yy1 = advSWArray_percent[i][k]*(100+p.iNeuralFilterPercent)/100;
					p.abmtga1_Scaled.set(k, xx1,yy1);

					if(canPrint) 
						appendText(""+ xx + "  "+p.abmtga_Scaled.getXIndex(k, xx)+"  "+ yy + "\n");
					
				}
				
				
				if(canPrint) appendText("\n");
				
				// buildY runs only after every row for column k has been set.
				p.abmtga_Scaled.buildY(k);
				p.abmtga1_Scaled.buildY(k);
				if(canPrint)
				{
					appendText("max -----------------\n");
					p.abmtga_Scaled.printXYMax(k);
					appendText("min -----------------\n");
					p.abmtga_Scaled.printXYMin(k);
				}
			}
		}

		
		/// <summary>
		/// Fills slot k of abmtga with absolute differences and slot k of abmtga1 with percentage
		/// differences, both plotted against the column-0 mean and limited to the max and min found
		/// over all used rows.
		/// </summary>
		void get_gap_array()
		{
			int Nrow = M;
			int L = advSWArray.Length;
			
			int max = getMax();
			int min =getMin();
			
			if(canPrint)appendText("max = "+getMax()+"  min = "+getMin()+"\n");
			
			for (int k = 1; k <= Nrow - 1; k++)
			{
				if(canPrint)
				{
					appendText("k = "+k+" -----------------\n");
					appendText(".");
				}
				
				p.abmtga.init(k,max,min);
				p.abmtga1.init(k,max,min);
				if(canPrint)
					appendText("\n");
				for (int i = 0; i < L; i++)
				{
					int xx = advSWArray[i][0];
					int yy = advSWArray[i][k];
					if(xx > 0)
					{
						p.abmtga.set(k, xx,yy);
						int xx1 = advSWArray_percent[i][0];
						int yy1 = advSWArray_percent[i][k];
						p.abmtga1.set(k, xx1,yy1);
						if(canPrint) 
							appendText(""+ xx + "  "+p.abmtga.getXIndex(k, xx)+"  "+ yy + "\n");
					}
					
				}
				
				
				if(canPrint) appendText("\n");
				
				p.abmtga.buildY(k);
				p.abmtga1.buildY(k);
				if(canPrint)
				{
					appendText("max -----------------\n");
					p.abmtga.printXYMax(k);
					appendText("min -----------------\n");
					p.abmtga.printXYMin(k);
				}
			}
		}
		
		
		/// <summary>
		/// Samples the first 10 points of slots 1 and 2 in steps of (max-min)/20, which covers
		/// about the lower half of the x range. Example: an x range from 0 to 200 gives steps of
		/// 10, so x=0 to 90.
		/// </summary>
		void  test_get()
		{
			for (int k = 1; k <= 2; k++)
			{
				appendText("k = "+k+" -----------------\n");
				int min = p.abmtga.getXMin(k);
				int max = p.abmtga.getXMax(k);
				int delta = (max-min)/20;
				for(int i=0;i<10;i++)
				{
					int ii = min+ i*delta;
					int yx1 = p.abmtga.getYMax(k,ii);
					int yx2 = p.abmtga.getYMin(k,ii);
					int yx3 = p.abmtga.getXIndex(k,ii);
					appendText(""+ii + "  "+yx3+"  "+ yx1 + "  "+ yx2+ "\n");
				}
			}
		}
		
		/// <summary>
		/// Feeds a gap array synthetic points with x=127+10*i*i inside the range 27 to 1234, first
		/// with y falling from 300 and then with y rising from 100, and prints the max and min
		/// curves for slots 0 and 1.
		/// </summary>
		void  test_gap_array_2()
		{
			
			abmBioLayerNeuralGapArray abmLine = new abmBioLayerNeuralGapArray(2,100,p.a.msg);
			for (int k = 0; k <2; k++)
			{
				appendText("k = "+k+" -----------------\n");
				abmLine.init(k, 1234, 27);
				
				appendText("\n");
				
				for (int i = 0; i < 10; i++)
				{
					int xx = 127+i*i*10;
					int yy = 300 - 20*i;
					
					abmLine.set(k, xx,yy);
					appendText(""+ xx + "  "+abmLine.getXIndex(k, xx)+"  "+ yy + "\n");
				}
				
				appendText("\n");
				
				for (int i = 0; i < 10; i++)
				{
					int xx = 127+i*i*10;
					int yy = 100 + 20*i;
					
					abmLine.set(k, xx,yy);
					appendText(""+ xx + "  "+abmLine.getXIndex(k, xx)+"  "+ yy + "\n");
				}
				appendText("\n");
				
				abmLine.buildY(k);
				appendText("max -----------------\n");
				abmLine.printXYMax(k);
				appendText("min -----------------\n");
				abmLine.printXYMin(k);
			}
		}
		
		/// <summary>
		/// Runs the same two synthetic series through a single gap object instead of an array of
		/// slots.
		/// </summary>
		void  test_gap2()
		{
			
			abmBioLayerNeuralGap abmLine = new abmBioLayerNeuralGap(100,p.a.msg);
			abmLine.init(1234, 27);
			
			appendText("\n");
			
			for (int i = 0; i < 10; i++)
			{
				int xx = 127+i*i*10;
				int yy = 300 - 20*i;
				
				abmLine.set(xx,yy);
				appendText(""+ xx + "  "+abmLine.getXIndex(xx)+"  "+ yy + "\n");
			}
			
			appendText("\n");
			
			for (int i = 0; i < 10; i++)
			{
				int xx = 127+i*i*10;
				int yy = 100 + 20*i;
				
				abmLine.set(xx,yy);
				appendText(""+ xx + "  "+abmLine.getXIndex(xx)+"  "+ yy + "\n");
			}
			appendText("\n");
			
			abmLine.buildY();
			appendText("\n");
			abmLine.printXYMax();
			abmLine.printXYMin();
		}
		
		/// <summary>
		/// Runs the same two synthetic series through a neural line created with the last init
		/// argument set to 0.
		/// </summary>
		void  test_Line2()
		{
			
			abmBioLayerNeuralLine abmLine = new abmBioLayerNeuralLine(100,p.a.msg);
			abmLine.init(1234, 27,0);
			
			appendText("\n");
			
			for (int i = 0; i < 10; i++)
			{
				int xx = 127+i*i*10;
				int yy = 300 - 20*i;
				
				abmLine.set(xx,yy);
				appendText(""+ xx + "  "+abmLine.getXIndex(xx)+"  "+ yy + "\n");
			}
			
			appendText("\n");
			
			for (int i = 0; i < 10; i++)
			{
				int xx = 127+i*i*10;
				int yy = 100 + 20*i;
				
				abmLine.set(xx,yy);
				appendText(""+ xx + "  "+abmLine.getXIndex(xx)+"  "+ yy + "\n");
			}
			appendText("\n");
			
			abmLine.buildY();
			appendText("\n");
			abmLine.printXY();
		}
		
		/// <summary>
		/// Adds only the falling series, then prints getY for those same x values before buildY has
		/// run, and prints the line only after buildY.
		/// </summary>
		void  test_Line1()
		{
			
			abmBioLayerNeuralLine abmLine = new abmBioLayerNeuralLine(100,p.a.msg);
			abmLine.init(1234, 27,1);
			
			appendText("\n");
			
			for (int i = 0; i < 10; i++)
			{
				int xx = 127+i*i*10;
				int yy = 300 - 20*i;
				
				abmLine.set(xx,yy);
				appendText(""+ xx + "  "+abmLine.getXIndex(xx)+"  "+ yy + "\n");
			}
			
			appendText("\n");
			
			for (int i = 0; i < 10; i++)
			{
				int xx = 127+i*i*10;
				int yy = 300 - 20*i;
				
				appendText(""+ xx + "  "+abmLine.getY(xx)+"  "+ yy + "\n");
			}
			appendText("\n");
			
			abmLine.buildY();
			appendText("\n");
			abmLine.printXY();
		}
		
		//		 Text Dipslay
		private void  appendText(string s)
		{
			p.a.appendText(s);
		}
		
		private void  setText(string s)
		{
			p.a.setText(s);
		}
	}
}
