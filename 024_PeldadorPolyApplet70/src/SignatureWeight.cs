/*
 * Gives penalties and signature scores for comparing two matched vectors. simpleContribution is
 * the penalty that MatchingLow applies. signatureContribution builds image signatures for both
 * vectors and asks an unsupervised filter with threshold 90 for a one-to-one score. The generator
 * and filter write to a private RichTextBox, and construction errors are reported through the
 * helper.
 */
using System;
using Peldador.TransApplet70.Helper70;
using Peldador.PolyApplet70;
using Peldador.TransApplet70.NNSignatureGenerator70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ImageSignature70;
using System.Windows.Forms;


namespace Peldador.PolyApplet70
{
	public class SignatureWeight 	
	{
		internal Helper70 h70;
		private NNSignatureGenerator70 sigGen;
		private NNUnsupervisedFilter nnusFilter;
		private Results_1N nnResults;
		private Boolean canPrint = false;
		private RichTextBox richTextBox1 = new RichTextBox();

		public SignatureWeight(Helper70 h70a)
		{
			h70 = h70a;
			try
			{
				sigGen = new NNSignatureGenerator70(richTextBox1);
				nnusFilter = new NNUnsupervisedFilter(richTextBox1);
				nnusFilter.setThreshold(90);
			}
			catch (Exception e)
			{
				appendText(e.ToString() + "\n");
			}
		}

		/// <summary>
		/// Returns minus one tenth of the summed absolute differences. So '5','3' against '2','3'
		/// costs 3/10, which integer division makes 0.
		/// </summary>
		internal long simpleContribution(Char [] A, Char [] B, int NElement, long BWeight)
		{
			int cost = 0;
			int i;
			for (i = 0; i < NElement; i++)
			{
				cost += System.Math.Abs(A[i] - B[i]);
			}
			cost /= 10;
			if (canPrint)
				appendText("" + cost + "\n");

			return -cost;
		}

		private long signatureContribution(Char [] A, Char [] B, int NElement, long BWeight)
		{
			int FirstOnes, SecondOnes, i;
			int [] A1 = new int[A.Length];
			int [] B1 = new int[B.Length];
			FirstOnes = 0;
			for (i = 0; i < NElement; i++) {
				A1[i] = A[i];
				if (A[i] > '0') FirstOnes++;
			}

			SecondOnes = 0;
			for (i = 0; i < NElement; i++) { 
				B1[i] = B[i];
				if (B[i] > '0') SecondOnes++; 
			}

			// Each signature takes the int copy, its length and its count of cells above '0'.
			ImageSignature SigA = sigGen.getSignature(A1, NElement, FirstOnes);
			ImageSignature SigB = sigGen.getSignature(B1, NElement, SecondOnes);

			if (canPrint)
				appendText("" + SigA.toString() + "\n");
			if (canPrint)
				appendText("" + SigB.toString() + "\n");

			nnResults = nnusFilter.findMatch11(SigA, SigB);
			if (canPrint)
				if (nnResults.getStatus())
					appendText("" + Int64.Parse(nnResults.getScore(0)) + "\n\n");

			// Without a successful status the contribution is 0.
			if (nnResults.getStatus())
				return Int64.Parse(nnResults.getScore(0));
			return 0;
		}

		internal void appendText(String s) { h70.appendText(s); }
		internal void setText(String s) { h70.setText(s); }

	}	// End of Class
}
