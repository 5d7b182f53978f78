/*
 * Passes two image signatures to the unsupervised matching engine held in the inherited data layer
 * and returns its result. If the engine throws, the exception text is written to the owner's
 * output and an empty result is returned. The helper methods send all text to the owning filter.
 */
using System ;

using Peldador.TransApplet70.Helper70 ;

using Peldador.TransApplet70.MatchingEngineUS70 ;
using Peldador.TransApplet70.Results_1N ;

using Peldador.TransApplet70.ImageSignature70 ;

namespace Peldador.PolyApplet70
{
	internal class NNUnsupervisedFilterLayer : NNUnsupervisedFilterLayerLow
	{
		
		internal NNUnsupervisedFilterLayer(NNUnsupervisedFilter owner1) 
			: base(owner1)
		{
		}
		
		public bool checkMatch(string match_txt)
		{
			
			// Returns true whatever match_txt holds; with canPrint on, the owner's text is
			// replaced by the call name rather than appended to.
			if(owner.canPrint)
				{
					setText("checkMatch (string match_txt)");
				}

			return true;
		}
	

		public Results_1N findMatch11(ImageSignature sig1, ImageSignature sig2)
		{
			if(owner.canPrint)
				{
					appendText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");
				}

			try
			{
				return me.findMatch11_US(sig1,sig2);
			}

			catch(Exception ex)
			{
				// The exception text is logged even when canPrint is off, and the caller gets an
				// empty Results_1N instead of the exception.
				appendText("UnsupervisedFilter Matching Engine (UnsupervisedFilter70.UnsupervisedFilterlayer):\n" + ex.ToString() + "\n");
				return new Results_1N();
			}
		}


		//helper functions
		internal void appendText(string s)
		{
			owner.appendText(s);
		}

		internal void appendLine(string s)
		{
			owner.appendText(s + "\n");
		}

		internal void setText(string s)
		{
			owner.setText(s);
		}
	}

}
