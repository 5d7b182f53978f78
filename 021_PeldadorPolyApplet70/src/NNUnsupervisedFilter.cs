/*
 * Gives a RichTextBox-backed front end to an unsupervised-filter layer for one-to-one signature
 * matching. The constructor builds a message window over the display and a layer that takes this
 * object as its owner. Each setting accessor forwards to the layer's fields or methods, or to the
 * layer's `me` member. `findMatch11` may log a trace line, then hands the match to the layer.
 */
using System.Windows.Forms ;

using Peldador.TransApplet70.Helper70 ;
using Peldador.TransApplet70.Results_1N ;
using Peldador.TransApplet70.ImageSignature70 ;

namespace Peldador.PolyApplet70
{
	public interface I_NNUnsupervisedFilter
	{
		Results_1N findMatch11(ImageSignature sig1, ImageSignature sig2);
	}

	/// <summary>
	/// Summary description for NNUnsupervisedFilter.
	/// </summary>
	public class NNUnsupervisedFilter :I_NNUnsupervisedFilter
	{
		internal MessageWindow msg ;
		internal NNUnsupervisedFilterLayer nfLayer ;
		/// <summary>
		/// When true, `findMatch11` writes a trace line to the display before matching. It starts
		/// false, the default for a bool field.
		/// </summary>
		internal bool canPrint ;

		public NNUnsupervisedFilter(RichTextBox display1)
		{
			
			msg = new MessageWindow(display1);
			// Built after `msg`, so the owner the layer receives already has its message window.
			nfLayer = new NNUnsupervisedFilterLayer(this);

		}
		
		public int getUnsupervisedFilter()
		{
			return nfLayer.unsupervisedFilter;
		}

		public void setUnsupervisedFilter(int x)
		{
			nfLayer.unsupervisedFilter = x;
		}

		public void setUnsupervisedFilterMode(int x)
		{
			nfLayer.unsupervisedFilterMode = x;
		}

		public int getUnsupervisedFilterMode()
		{
			return nfLayer.unsupervisedFilterMode;
		}

		/// <summary>
		/// Fault scale, threshold, sensitivity, blurring and relative score are held by
		/// `nfLayer.me`, not by the layer itself.
		/// </summary>
		public void setUnsupervisedFilterFaultScale(int x)
		{
			nfLayer.me.setUnserpervisedScale(x);
		}

		public int getUnsupervisedFilterFaultScale()
		{
			return nfLayer.me.getUnserpervisedScale();
		}

		public void setThreshold(int x)
		{
			nfLayer.me.setThreshold(x);
		}

		public int getThreshold()
		{
			return nfLayer.me.getThreshold();
		}

		public void setSensitivity(int x)
		{
			nfLayer.me.setSensitivity(x);
		}

		public int getSensitivity()
		{
			 return nfLayer.me.getSensitivity();
		}

		public void setBlurring(int x)
		{
			nfLayer.me.setBlurring(x);
		}

		public int getBlurring()
		{
			return nfLayer.me.getBlurring();
		}

		public void setUseRelativeScore(int x)
		{
			nfLayer.me.setUseRelativeScore(x);
		}

		public int getUseRelativeScore()
		{
			return nfLayer.me.getUseRelativeScore();
		}

		/// <summary>
		/// Show-file and show-score go through layer methods rather than direct field access.
		/// </summary>
		public  void setUnsupervisedFilterShowFile(int x)
		{
			nfLayer.setUnsupervisedFilterShowFile(x);
		}

		public  int getUnsupervisedFilterShowFile()
		{
			return nfLayer.getUnsupervisedFilterShowFile();
		}
		
		public  void setUnsupervisedFilterShowScore(int x)
		{
			nfLayer.setUnsupervisedFilterShowScore(x);

		}

		public int getUnsupervisedFilterShowScore()
		{
			return nfLayer.getUnsupervisedFilterShowScore(); 

		}

		public Results_1N findMatch11(ImageSignature sig1, ImageSignature sig2)
		{
			if(canPrint)
				{
					// `setText` replaces the display's contents, so each traced match leaves only
					// its own line.
					setText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");
				}

			// The result comes entirely from the layer.
			return nfLayer.findMatch11(sig1,sig2);
		}

		internal void appendText(string s)
		{
			msg.appendText(s);
		}

		internal void setText(string s)
		{
			msg.setText(s);
		}
	}
}
