/*
 * Declares the unsupervised matching engine: int get/set pairs for its settings, calls that hand
 * it a library and a signature, and 1:1, 1:N and N:M matching.
 */
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.MatchingEngineUS70
{
	/// <summary>
	/// standard interface for the unsupervised Matching Engine
	/// </summary>
	public interface I_MatchingEngineUS
	{
		int getLowCut();
		void setLowCut(int x);
		int getLHighCut();
		void setHighCut(int x);

		void setUnserpervisedScale(int x);
		int getUnserpervisedScale();
		void setThreshold(int x);
		int getThreshold();
		void setSensitivity(int x);
		int getSensitivity();
		void setBlurring(int x);
		int getBlurring();
		void setUseRelativeScore(int x);
		int getUseRelativeScore();

		/// <summary>
		/// Both return bool, so a caller can check whether the library or signature was accepted.
		/// </summary>
		bool setLibrary(ImageLibrary lib);
		bool setSignature(ImageSignature sig);

		/// <summary>
		/// Only findMatchNM reports plain success; the other three return a Results_1N record set.
		/// </summary>
		Results_1N.Results_1N findMatch11_US(ImageSignature sig1, ImageSignature sig2);
		Results_1N.Results_1N findMatch_US();
		Results_1N.Results_1N findMatch_US(ImageSignature sig);
		bool findMatchNM(string a1, string a2, string b1);
	}
}
