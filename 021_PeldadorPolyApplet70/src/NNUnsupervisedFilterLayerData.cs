/*
 * Holds the state shared by the filter layers: a matching engine built from the owner's display,
 * the filter settings, and two 0/1 display flags. Each setter clamps its input and then reports
 * the resulting setting through owner.appendText. Because of this, the owner and its msg must be
 * set before construction.
 */
using Peldador.TransApplet70.Helper70 ;

using Peldador.TransApplet70.MatchingEngineUS70 ;
using Peldador.TransApplet70.Results_1N ;

using Peldador.TransApplet70.ImageSignature70 ;

namespace Peldador.PolyApplet70
{
	public class NNUnsupervisedFilterLayerData
	{	

		internal MatchingEngineUS me ;

		/// <summary>
		/// unsupervisedFilterMode is not given a value, so it starts at 0.
		/// </summary>
		internal int unsupervisedFilter = 20 ; // default value for unsupervisedFilter
		internal int unsupervisedFilterMode ;

		public int iShowFile = 1;
		public int iShowScore = 1;

		internal NNUnsupervisedFilter owner ;

		
		public NNUnsupervisedFilterLayerData(NNUnsupervisedFilter owner1) 
		{
			owner = owner1 ;	
			// This dereferences owner, so the assignment on the line above has to come first.
			me = new MatchingEngineUS(owner.msg.display3);
		}


		public  void setUnsupervisedFilterShowFile(int x)
		{

			// Any value other than 0 or 1 falls back to showing the file; for example, 5 becomes
			// 1.
			if(x == 0 || x == 1)
				{
					iShowFile = x ;
				}
			else
				{
					iShowFile = 1 ; 
				}

			if(iShowFile == 1)
				{
					owner.appendText("UnsupervisedFilter:  show output file!\n");
				}
			else
				{
					owner.appendText("UnsupervisedFilter: do not show output file!\n");
				}
		}


		public  int getUnsupervisedFilterShowFile()
		{
			 return iShowFile;
		}
		
		public  void setUnsupervisedFilterShowScore(int x)
		{

			// Invalid values fall back to 0 here, the opposite of the show-file setter; for
			// example, 5 hides the score.
			if(x == 0 || x == 1)
				{
					iShowScore = x ;
				}
			else
				{
					iShowScore = 0 ; 
				}

			if(iShowScore == 1)
				{
					owner.appendText("UnsupervisedFilter:  show score!\n");
				}
			else
				{
					owner.appendText("UnsupervisedFilter: do not show score!\n");
				}
		}

		public int getUnsupervisedFilterShowScore()
		{
			 return iShowScore;
		}
	}
}
