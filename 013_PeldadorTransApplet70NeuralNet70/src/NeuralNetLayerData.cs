/*
 * Holds the shared state for one neural-net layer: the filters and image packet passed in at
 * construction, a Helper70 text sink, the parameter record abmnlabmdata, and the abm helper
 * objects built from the owning NeuralNet70. The constructor must run first, since initNN reads
 * a.nnLayer. A second class, abmNeuralLayerSearchData, writes each search-result line to three
 * abmFile outputs at once: plain text, an HTML link list, and an HTML link list with inline
 * images.
 */
using System;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.BioFilter70; 
using Peldador.TransApplet70.ImagePacket70; 
using Peldador.TransApplet70.NeuralFilter70; 
using Peldador.TransApplet70.ReductionFilter70; 
using Peldador.TransApplet70.ImageSignatureFilter70; 

namespace Peldador.TransApplet70.NeuralNet70
{
	internal class NeuralNetLayerData
	{
		internal bool canPrint;
		internal Peldador.TransApplet70.ImagePacket70.ImagePacket70 imagePacket;
		internal Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 reductionFilter;
		internal ImageSignatureFilter signatureFilter;
		internal BioFilter bf70;
		internal NeuralFilter nf70;

		internal abmNeuralLayerAbmHelperSeg abmHelperSeg;
		internal abmNeuralLayerAutoSeg abmAutoSeg;
		internal abmNeuralLayerInterface abmInterface;

		/// <summary>
		/// Record values are kept as strings; the numeric ones start at "0" and the rest start
		/// empty.
		/// </summary>
		internal string currentName = "";
		internal string currentPath = "";
		internal string currentID = "";
		internal string currentX = "0";
		internal string currentY = "0";
		internal string currentW = "0";
		internal string currentH = "0";
		internal string currentR = "0";
		internal string currentScore = "0";
		internal string currentIndex = "";

		/// <summary>
		/// a must be assigned before f, because the helper is built from a.display. abmAutoSeg is
		/// the only abm helper made here; the others wait for initNN.
		/// </summary>
		public NeuralNetLayerData(NeuralNet70 a1, Peldador.TransApplet70.ImagePacket70.ImagePacket70 imagePacket1, Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 reductionFilter1, ImageSignatureFilter signatureFilter1 , BioFilter bf701, NeuralFilter nf701)
		{
			a = a1;

			imagePacket = imagePacket1;
			reductionFilter = reductionFilter1;
			signatureFilter = signatureFilter1;
			bf70 = bf701;
			nf70 = nf701;

			f = new Peldador.TransApplet70.Helper70.Helper70( a.display );
			abmAutoSeg = new abmNeuralLayerAutoSeg( );
		}

		/// <summary>
		/// Field initializers run before the constructor body, so both records exist as separate
		/// instances from construction on. The setters in NeuralNetLayerLow write only
		/// abmnlabmdata.
		/// </summary>
		internal abmNeuralLayerAbmData abmnlabmdata = new abmNeuralLayerAbmData( );
		internal abmNeuralLayerAbmData defaultData = new abmNeuralLayerAbmData( );
		internal abmNeuralLayerTrain abmnlt;
		internal abmNeuralLayerSearch abmnls;
		internal int adviseSum;
		internal int adviseCount;

		internal NeuralNet70 a;
		internal Peldador.TransApplet70.Helper70.Helper70 f;

		/// <summary>
		/// Builds abmHelperSeg last because it is made from abmInterface.abm. Any exception returns
		/// false, and objects created before the failure stay assigned.
		/// </summary>
		internal bool initNN()
		{
			try
			{
				abmInterface = new abmNeuralLayerInterface( a.nnLayer );
				abmnlt = new abmNeuralLayerTrain( a.nnLayer );
				abmnls = new abmNeuralLayerSearch( a.nnLayer );
				abmHelperSeg = new abmNeuralLayerAbmHelperSeg( abmInterface.abm );
			}
			catch
			{
				return false;
			}
			return true;
		}

		internal void appendText( String  s){f.appendText(s);}
		internal void setText( String  s){f.setText(s);}
	}

	internal class abmNeuralLayerSearchData
	{
		internal NeuralNetLayer a;
		internal Peldador.TransApplet70.ImageSignature70.ImageSignature imgSig;
		public Peldador.TransApplet70.Results_1N.Results_1N out63;
		protected System.Text.StringBuilder sb;
		internal abmFile abmf;
		internal abmFile abmf1;
		internal abmFile abmf2;
		internal bool paging = true;
		/// <summary>
		/// The results object uses the layer owner's display; all three files use its msg.
		/// </summary>
		public abmNeuralLayerSearchData(NeuralNetLayer a1)
		{
			a = a1;
			out63 = new Peldador.TransApplet70.Results_1N.Results_1N( a.a.display );
			abmf = new abmFile( a.a.msg );
			abmf1 = new abmFile( a.a.msg );
			abmf2 = new abmFile( a.a.msg );
		}


		/// <summary>
		/// An empty entry becomes an "&lt;hr&gt;" separator; otherwise a paragraph link whose
		/// target and text are both s.
		/// </summary>
		private String  getHtmlString1( String  s)
		{
			if( s.Equals( "" ))
				return "<hr>";
			String  s1;
			s1 = "<P><A HREF= \"" + s  + "\">" + s + "</A></P>";
			return s1;
		}

		/// <summary>
		/// Same as getHtmlString1, but also shows the target as an inline image.
		/// </summary>
		private String  getHtmlString2( String  s)
		{
			if( s.Equals( "" ))
				return "<hr>";
			String  s1;
			s1 = "<P><A HREF= \"" + s  + "\">" + s + "</A></P><img  src=\"" + s + "\"  ><P></P>";
			return s1;
		}

		/// <summary>
		/// Sends one entry to all three files, each in its own form.
		/// </summary>
		internal void appendText1( String  s)
		{
			abmf.print( s );
			abmf1.print( getHtmlString1( s ) );
			abmf2.print( getHtmlString2( s ) );
		}

		/// <summary>
		/// Writes s unchanged to all three files, for lines that need no link wrapping.
		/// </summary>
		internal void appendText2( String  s)
		{
			abmf.print( s );
			abmf1.print( s );
			abmf2.print( s);
		}
	}
}
