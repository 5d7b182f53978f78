/*
 * Front end for matching a probe against stored training vectors. Each call first checks that
 * training data exists and returns -2 if not. It then passes the probe and its count of set cells
 * to a MatchingLow built over the same GlobalData. With zero set cells the matcher is not called
 * and the score is 0.
 */
using System;
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	internal class MatchingHigh
	{
		private Helper70 h70;
		private GlobalData gd;
		private MatchingLow MyRecognition;

		public MatchingHigh(Helper70 h70a, GlobalData gd)
		{
			h70 = h70a;
			this.gd = gd;
			MyRecognition = new MatchingLow(this.h70, this.gd);
		}

		//////
		// High Level Communication functions
		//////
		public int Matching_binary(char [] position, int ones)
		{
			long score_sum = 0;

			if (gd.bm_order.IsEmpty()) { setText("No Training Data\n"); return -2; }
			if (ones > 0)
			{
				score_sum = MyRecognition.BinaryVectorMatching(ones, position);
			}
			return (int) score_sum;
		}

		public long bm_retrieval42(char [] position, int ones)
		{
			long score_sum = 0;

			if (gd.bm_order.IsEmpty()) { setText("No Training Data\n");return -2; }
			if (ones > 0) 
			{
				score_sum = MyRecognition.PolyVectorTestError(ones, position);
			}
			return score_sum;
		}


		public String getAppletInfo()
		{
			return "http://peldador.example: What are you doing?"; 
		}
		public String toString()
		{
			return "http://peldador.example: What are you doing?"; 
		}

		private void appendText(String s) { h70.appendText(s); }
		private void setText(String s) { h70.setText(s); }


	
	}
}
