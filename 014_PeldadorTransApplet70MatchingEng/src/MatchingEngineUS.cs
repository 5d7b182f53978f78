/*
 * Exposes a matching API that forwards each setting and matching call to an internal
 * MatchingEngineUSLayer and writes messages to a RichTextBox through a MessageWindow. The
 * constructor sets up the display and message window before creating the layer, and hands the
 * layer this instance. The two findMatch_US methods start from an empty result bound to the
 * display, return it unchanged when the layer's match fails, and otherwise return the layer's
 * output after sorting.
 */
using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;


namespace Peldador.TransApplet70.MatchingEngineUS70 
{
	/// <summary>
	/// Implements: I_MatchingEngineUS {} 
	/// contains: MatchingEngineUSLayer meLayer
	///
	/// MatchingEngineUS API
	/// </summary>
	public class MatchingEngineUS : I_MatchingEngineUS
	{
		internal System.Windows.Forms.RichTextBox display;
		internal Peldador.TransApplet70.Helper70.MessageWindow msg;
		internal MatchingEngineUSLayer meLayer;
		internal bool canPrint;
		
		public MatchingEngineUS(System.Windows.Forms.RichTextBox display1)
		{	display=display1;
			msg=new Peldador.TransApplet70.Helper70.MessageWindow(display);
			// Runs last, so the instance handed to the layer already has display and msg assigned.
			meLayer = new MatchingEngineUSLayer(this);
		}

		public int getLowCut()
		{
			return meLayer.getLowCut();
		}

		public void setLowCut(int x)
		{
			meLayer.setLowCut(x);
		}

		public int getLHighCut()
		{													 
			return meLayer.getLHighCut();
		}

		public void setHighCut(int x)
		{
			meLayer.setHighCut(x);
		}

		public void setUnserpervisedScale(int x)
		{meLayer.meo.UnserpervisedScale=x;}

		public int getUnserpervisedScale()
		{return meLayer.meo.UnserpervisedScale;}

		public void setThreshold(int x)
		{
			meLayer.setThreshold(x);
		}

		public int getThreshold()
		{													 
			return meLayer.getThreshold();
		}

		public void setSensitivity(int x)
		{
			meLayer.setSensitivity(x);
		}

		public int getSensitivity()
		{													 
			return meLayer.getSensitivity();
		}

		public void setBlurring(int x)
		{
			meLayer.setBlurring(x);
		}

		public int getBlurring()
		{													 
			return meLayer.getBlurring();
		}


		public void setUseRelativeScore(int x)
		{
			meLayer.setUseRelativeScore(x);
		}

		public int getUseRelativeScore()
		{													 
			return meLayer.getUseRelativeScore();
		}

		public bool  setLibrary( ImageLibrary lib)
		{
			return meLayer.setLibrary(lib);
		}

		public bool  setSignature( ImageSignature sig)
		{
			return meLayer.setSignature( sig);
		}


		//match method
		public Results_1N.Results_1N findMatch11_US( ImageSignature sig1, ImageSignature sig2)
		{
			return meLayer.findMatch11(sig1, sig2);
		}


		public Results_1N.Results_1N findMatch_US()
		{
			// An empty result tied to the display is the fallback; failure is reported only by
			// returning it, not by an exception.
			Results_1N.Results_1N rt63=new Results_1N.Results_1N(display);
			
			bool bb=meLayer.findMatch();
			if(!bb){return rt63;}
			
		// Replaces the placeholder with the layer's output, and the caller gets whatever sort()
		// returns.
		rt63=meLayer.getOutput();
			
		Results_1N.Results_1N sortedResult=rt63.sort();
			
			return sortedResult;
		}

		public Results_1N.Results_1N findMatch_US(ImageSignature sig)
		{
			Results_1N.Results_1N rt63=new Results_1N.Results_1N(display);
			
			// A signature whose status is zero or negative is rejected before the layer is called.
			if(sig.getStatus()<=0){return rt63;}
			
			bool bb=meLayer.findMatch(sig);
			if(!bb){return rt63;}
			
			
		rt63=meLayer.getOutput();
			
		Results_1N.Results_1N sortedResult=rt63.sort();
			
			return sortedResult;
		}
		
		//simple function
		public bool findMatchNM(string a1, string a2, string b1)
		{
			
			return meLayer.findMatchNM(a1, a2, b1);
			
		}

		
		//on the display
		internal  void appendText(string s)
		{
			// Routed through the MessageWindow that was built on the same display in the
			// constructor.
			msg.appendText(s);
		}

		internal  void setText(string s)
		{
			msg.setText(s);
		}		
	}
}
