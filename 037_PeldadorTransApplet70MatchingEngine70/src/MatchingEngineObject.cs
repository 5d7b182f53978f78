using System;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.MatchingEngineUS70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngineTraining70;

namespace Peldador.TransApplet70.MatchingEngine70 
{
	/// <summary>
	/// Implements: MatchingEngineObject extends MatchingEngineUSObject {} 
	/// the trained matching: MatchingEngineUSObject's library walk, output and score,
	/// with the trained bounds in place of the unsupervised fault scale
	/// </summary>
	public class MatchingEngineObject: MatchingEngineUSObject
	{
		//BioFilter bounds per feature, scaled by the BioFilter fault scale
		private int[] radius;
		private int[] relativeRadius;
		private int[] type;

		//Neural Filter envelopes per feature, scaled by the Neural Filter fault scale; null when no Neural Filter is used
		private abmBioLayerNeuralGapArray abmtga;
		private abmBioLayerNeuralGapArray abmtga1;

		/// <summary>
		/// setTrainingInput must succeed before any match; until then radius is null and
		/// compareRecordTrained throws at radius.Length.
		/// </summary>
		public MatchingEngineObject(MatchingEngine abmbiln1):base(abmbiln1)
		{
		}

		public bool setTrainingInput(abmBioLayerBioDataSW abmbilsw, 
			abmBioLayerNeuralGapArray abmtga2, abmBioLayerNeuralGapArray abmtga3)
		{
			// The arrays are kept by reference. Only abmtga is tested for null later, so abmtga3
			// must be given whenever abmtga2 is.
			if(abmbilsw==null || abmbilsw.radius==null || abmbilsw.relativeRadius==null || abmbilsw.type==null)
			{return false;}

			radius=abmbilsw.radius;
			relativeRadius=abmbilsw.relativeRadius;
			type=abmbilsw.type;
			abmtga=abmtga2;
			abmtga1=abmtga3;
			return true;
		}

		//compare
		
		//difference and relative difference (200*d/sum) of each feature:
		//type 0 plain, 1 a position in x (also taken against its mirror, 72 - x), 2 a position in y (mirror 93 - y),
		//3 a pair k, k+1 that may be swapped (as abmBioLayerBioTemplateTest.compareRecord)
		private void getDifference(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2, int M,
			int[] dif, int[] dif1)
		{
			for(int k=0; k<M; k++)
			{
				int i1=c1.get(k);
				int i2=c2.get(k);
				int d=Math.Abs(i1-i2);

				// The k < M-1 guard makes a type 3 feature in the last place count as a plain one.
				// Each of the pair takes the smaller of its straight and swapped difference, while
				// the relative difference uses the straight pair only.
				if(type[k]==3 && k<M-1)
				{
					int j1=c1.get(k+1);
					int j2=c2.get(k+1);
					dif[k]=Math.Min(d, Math.Abs(i1-j2));
					dif[k+1]=Math.Min(Math.Abs(j1-j2), Math.Abs(j1-i2));
					dif1[k]=getPercent(d, i1+i2);
					dif1[k+1]=getPercent(Math.Abs(j1-j2), j1+j2);
					// k+1 is already filled, so it is skipped.
					k++;
					continue;
				}
				// i1-72+i2 is i1 minus the mirror 72-i2: i1 = 30, i2 = 40 gives min(10, 2) = 2.
				if(type[k]==1){d=Math.Min(d, Math.Abs(i1-72+i2));}
				if(type[k]==2){d=Math.Min(d, Math.Abs(i1-93+i2));}
				dif[k]=d;
				dif1[k]=getPercent(d, i1+i2);
			}
		}

		private int getPercent(int d, int sum)
		{
			// Difference relative to the mean of the two: d = 10, sum = 40 gives 50. A zero sum
			// gives 0 instead of dividing by zero.
			if(sum>0){return d*200/sum;}
			return 0;
		}

		private int getSensitivityContribution(int d, int bound)
		{
			if(d<=bound){return 1;}
			// Costs 1 inside the bound, more beyond it: d = 15, bound = 5 gives 1 + 100/6 = 17.
			return 1+(d-bound)*10/(1+bound);
		}

		//a pair passes when every feature is inside its BioFilter radius and relative radius
		//and, with a Neural Filter, inside its envelopes at the pair's feature 0;
		//features outside count against the blurring and the sensitivity, as in compareRecord
		internal bool compareRecordTrained(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
		{
			// Features past the shorter template or past the trained radius are not compared.
			int M=Math.Min(Math.Min(c1.getData().Length, c2.getData().Length), radius.Length);
			int[] dif=new int[M];
			int[] dif1=new int[M];
			getDifference(c1, c2, M, dif, dif1);

			// The mean of feature 0 is the position at which the envelopes are read. This is why
			// feature 0 itself, k = 0, is never bounded by them.
			int x=(c1.get(0)+c2.get(0))/2;
			int blur=this.abmbiln.getBlurring();
			int sen=this.abmbiln.getSensitivity();
			int countBlurring=0;
			int countSensitivity=0;
			for(int k=0; k<M; k++)
			{
				int bound=radius[k];
				int bound1=relativeRadius[k];
				if(abmtga!=null && k>0)
				{
					bound=Math.Min(bound, abmtga.getYMax(k, x));
					bound1=Math.Min(bound1, abmtga1.getYMax(k, x));
				}
				if(dif[k]>bound || dif1[k]>bound1)
				{
					countBlurring++;
					countSensitivity+=getSensitivityContribution(dif[k], bound);
					// The limits are exceeded only when passed, so blurring 0 rejects at the first
					// feature outside its bounds.
					if(countBlurring>blur || countSensitivity>sen){return false;}
				}
			}
			return true;
		}

		//one pair: y is kept with its score when it passes and reaches the threshold
		private bool matchRecord(abmBioLayerBioTemplate x, abmBioLayerBioTemplate y)
		{
			if(!compareRecordTrained(x, y)){return false;}

			int score=abmbiln.meLayer.abmbilnsc.getScore(x, y, radius);
			// A score equal to the threshold is kept.
			if(score<abmbiln.getThreshold()){return false;}

			outputRecord(y.getDir(), y.getFileName(), y.getID(), score, y.getImageX(), y.getImageY(), y.getImageW(), y.getImageH());

			appendText(y.getID()+" "+y.getFileName()+"\n"+score+"\n");
			return true;
		}

		//main method

		public Results_1N.Results_1N trainedMatch_1To1(ImageSignature sig, ImageSignature sig1)
		{
			// Clearing first keeps results of an earlier call out of the sorted output.
			out63.clear();
			try{
				abmBioLayerBioTemplate x=getAbmBioLayerBioTemplate(sig);
				appendText(""+x.getDir()+x.getFileName()+"\n");
				
				// The result is not checked; a failed pair just leaves out63 empty.
				matchRecord(x, getAbmBioLayerBioTemplate(sig1));
			}catch(Exception e){
				appendText(e.ToString()+"\n");
			}
			return out63.sort();
		}

		public bool trainedMatch_1ToN(ImageSignature sig)
		{
			int count=0;
			try{
				out63.clear();
				abmBioLayerBioTemplate x=getAbmBioLayerBioTemplate(sig);
				appendText(""+x.getDir()+x.getFileName()+"\n");

				SignatureList hc=me.imgLib.getList();
				if(hc==null)
				{appendText("Image Library fails! \n");
				return false;}

				hc.Reset();
				// Only the first library entry is compared with the query, so every entry must
				// share its length.
				if(!testTemplateVsLib(x, hc.CurrentItem()))
				{
					setText("Image Template MisMatch in 1: N Matching:\n");
					appendText("1 Length: "+x.getData().Length+"\n");
					appendText("N Length: "+hc.getM()+"\n");
					return false;
				}

				while(!hc.EndOfList()){
					if(matchRecord(x, hc.CurrentItem())){count++;}
					hc.Advance();
				}
				appendText("Total Number of Matches = "+count+"\n");
			}catch(Exception e){
				appendText(e.ToString()+"\n");
				return false;
			}
			return true;
		}

		//b1 as MatchingEngineUSObject.match_NToM writes it: each a1 entry, its matches and their scores, a blank line
		public bool trainedMatch_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string fnb)
		{
			setText("Trained Matching:\n Query Set + Target Set...\n");
			
			// close is called even when open fails.
			bool bb=open(fnb);
			if(!bb)
			{	close();
				return false;}

			int countsum=0;
			try{
				SignatureList a1_list=a1_lib.getList();
				SignatureList a2_list=a2_lib.getList();
				a1_list.Reset();
				a2_list.Reset();
				if(!testTemplateVsLib(a1_list.CurrentItem(), a2_list.CurrentItem()))
				{
					setText("Image Template MisMatch in N: M Matching:\n");
					appendText("a1.txt file: "+a1_list.getM()+"\n");
					appendText("a2.txt file: "+a2_list.getM()+"\n");
					close();
					return false;
				}

				while(!a1_list.EndOfList()){
					abmBioLayerBioTemplate x=a1_list.CurrentItem();
					appendText1(x.getDir()+x.getFileName());

					// The inner list must be reset for every a1 entry; otherwise it stays at its
					// end after the first one.
					a2_list.Reset();
					while(!a2_list.EndOfList()){
						abmBioLayerBioTemplate y=a2_list.CurrentItem();
						if(compareRecordTrained(x, y))
						{
							int score=abmbiln.meLayer.abmbilnsc.getScore(x, y, radius);
							if(score>=abmbiln.getThreshold()){
								countsum++;
								appendText1(y.getDir()+y.getFileName());
								appendText2(""+score);
							}
						}
						a2_list.Advance();
					}
					// The empty line closes this entry's block in b1.
					appendText1("");
					a1_list.Advance();
				}
				appendText2("Total Number of Matches = "+countsum);
			}catch(Exception e){
				appendText(e.ToString()+"\n");
				close();
				return false;
			}

			appendText(fnb+" generated!\n");
			// A failing close fails the whole run.
			return close();
		}
	}
}
