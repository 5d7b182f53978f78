/*
 * Checks probe size against the stored minimum and maximum pixel counts, and runs a match. The
 * probe is converted to characters and its set cells are counted. The score is then logged, and
 * the winning segment's geometry is read back from GlobalData into an NNResults.
 */
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	class PolyAppletMatchingLayer : PolyAppletMatchingLow
	{

		internal PolyAppletMatchingLayer(PolyAppletMatching70 a1) : base(a1)
		{
		}

		public void setMinimumPixels()
		{
			a.gd.setMinimum();
		}

		public int getMinimumPixels()
		{
			return a.gd.minimumPixels;
		}

		/// <summary>
		/// Widens x by the blur percentage before comparing. For example, x 90 at blurring 20 gives
		/// 108, which passes if minimumPixels is 108 or less.
		/// </summary>
		public bool minRequirement(int x)
		{
			double blurMin = x * (1 + a.gd.blurring / 100.0);
			if ((int) blurMin >= a.gd.minimumPixels)
				return true;
			else
				return false;
		}

		public void setMaximumPixels()
		{
			a.gd.setMaximum();
		}

		public int getMaximumPixels()
		{
			return a.gd.maximumPixels;
		}

		/// <summary>
		/// Narrows x by the blur percentage and allows weightGap above maximumPixels.
		/// </summary>
		public bool maxRequirement(int x)
		{
			long W = a.gd.weightGap(a.gd.sensitivity, a.gd.neuralH * a.gd.neuralW);
			double blurMax = x * (1 - a.gd.blurring / 100.0);
			if ((int)blurMax <= a.gd.maximumPixels + W)
				return true;
			else
				return false;
		}

		internal NNResults match11(int[] matchArray)
		{
			NNResults testResults = new NNResults();

			testResults.score = retrieval50(matchArray);
			testResults.matchArray = matchArray;
			testResults.x = a.gd.xSegStart;
			testResults.y = a.gd.ySegStart;
			testResults.w = a.gd.xSegLength;
			testResults.h = a.gd.ySegLength;
			testResults.r = a.gd.segAngle;
			// Geometry in GlobalData is written only when a vector scores, so without a positive
			// score the rectangle is cleared.
			if (testResults.score <= 0)
				testResults.x = testResults.y = testResults.w = testResults.h = 0;

			return testResults;
		}

		internal NNResults match11(char [] matchArray)
		{
			NNResults testResults = new NNResults();
			testResults.score = retrieval50(matchArray);

			// Copies the characters into a new int array for the result.
			testResults.matchArray = new int[matchArray.Length];
			int k;
			for (k = 0; k < matchArray.Length; k++)
				testResults.matchArray[k] = matchArray[k];

			testResults.x = a.gd.xSegStart;
			testResults.y = a.gd.ySegStart;
			testResults.w = a.gd.xSegLength;
			testResults.h = a.gd.ySegLength;
			testResults.r = a.gd.segAngle;
			if (testResults.score <= 0)
				testResults.x = testResults.y = testResults.w = testResults.h = 0;


			return testResults;
		}

		public long retrieval50(int[] position2) // Retrieval multiple
		{
			char[] position = new char[position2.Length];
			int i;
			for (i = 0; i < position2.Length; i++)
				position[i] = (char) position2[i];

			return retrieval50(position);
		}

		public long retrieval50(char[] position1) // Retrieval multiple
		{
			int ones = 0;
			int i;
			// Only the first gd.N cells are counted, and any character above '0' counts as set.
			for (i = 0; i < a.gd.N; i++)
			{
				if (position1[i] > '0')
					ones++;
			}
			return retrieval42(SecurityRetrieval, position1, ones);
		}

		public long retrieval42(int x, char[] position, int sum)
		{
			// Any first argument other than SecurityRetrieval returns -1 without matching.
			if (x != SecurityRetrieval) { a.appendText("Recognition initialization fails!"); return -1; }
			long Score = rh.bm_retrieval42(position, sum);
			if (Score < 0) a.appendText("Retrieval Fail!");
			else if (Score > 0) a.appendText("" + Score + "\n");
			else a.appendText("No Match\n");
			return Score;
		}


	}
}
