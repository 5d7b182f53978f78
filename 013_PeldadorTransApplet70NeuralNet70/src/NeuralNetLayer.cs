/*
 * Exposes training, retraining and image matching as thin wrappers that forward to two objects
 * inherited from NeuralNetLayerLow: abmnlt handles training and the trained-state check, and
 * abmnls handles searching. Overloads that take file paths load the image as a Bitmap first and
 * then call the Bitmap overload. If the file can't be opened, they report it through appendText
 * and return a failure value instead of throwing. When canPrint is set, each call is logged
 * through f.setLine or appendText before it is forwarded.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.BioFilter70; 
using Peldador.TransApplet70.ReductionFilter70; 
using Peldador.TransApplet70.ImagePacket70; 
using Peldador.TransApplet70.ImageSignatureFilter70; 
using Peldador.TransApplet70.NeuralFilter70; 
using Peldador.TransApplet70.Results_1N; 

namespace Peldador.TransApplet70.NeuralNet70
{
	internal class NeuralNetLayer:NeuralNetLayerLow
	{
		/// <summary>
		/// All collaborators go to the base constructor unchanged; this class adds no state of its
		/// own.
		/// </summary>
		public NeuralNetLayer(NeuralNet70 a1, Peldador.TransApplet70.ImagePacket70.ImagePacket70 imagePacket1, Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 reductionFilter1, ImageSignatureFilter signatureFilter1 , BioFilter bf701, NeuralFilter nf701):base( a1, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701 )
		{
		}

		#region essentialNN
		/// <summary>
		/// Asks abmnlt, the same object that train and retrain call, so the answer reflects
		/// training done through this layer.
		/// </summary>
		public bool isTrained()
		{
			return abmnlt.isTrained();
		}

		public bool train( Bitmap img )
		{
			if( canPrint) f.setLine( "train (Bitmap img)" );
			return abmnlt.train( img );
		}

		/// <summary>
		/// The Bitmap constructor throws when the path can't be read as an image; the catch turns
		/// that into a false result, and abmnlt is never called.
		/// </summary>
		public bool train( String sPath )
		{
			Bitmap img = null;
			try{ img = new Bitmap( sPath ); }
			catch{ appendText( "Invalid input image paths!\n" ); return false; }
			return train( img );
		}

		public bool train( Bitmap img, int x, int y, int w, int h )
		{
			if( canPrint) f.setLine( "train (Bitmap img, int x, int y, int w, int h)" );
			return abmnlt.train( img, x, y, w, h );
		}

		/// <summary>
		/// The rectangle x, y, w, h is passed through unchecked; the Bitmap overload forwards it to
		/// abmnlt.
		/// </summary>
		public bool train( String sPath, int x, int y, int w, int h )
		{
			Bitmap img = null;
			try{ img = new Bitmap( sPath ); }
			catch{ appendText( "Invalid input image paths!\n" ); return false; }
			return train( img, x, y, w, h );
		}

		public bool retrain( Bitmap img )
		{
			if( canPrint) f.setLine( "retrain (Bitmap img)" );
			return abmnlt.retrain( img );
		}
    
		public bool retrain( String sPath )
		{
			Bitmap img = null;
			try{ img = new Bitmap( sPath ); }
			catch{ appendText( "Invalid input image paths!\n" ); return false; }
			return retrain( img );
		}

		public bool retrain( Bitmap img, int x, int y, int w, int h )
		{
			if( canPrint) f.setLine( "retrain (Bitmap img, int x, int y, int w, int h)" );
			return abmnlt.retrain( img, x, y, w, h );
		}
    
		public bool retrain( String sPath, int x, int y, int w, int h )
		{
			Bitmap img = null;
			try{ img = new Bitmap( sPath ); }
			catch{ appendText( "Invalid input image paths!\n" ); return false; }
			return retrain( img, x, y, w, h );
		}

		public Peldador.TransApplet70.Results_1N.Results_1N findMatch11( Bitmap img1 )
		{
			if( canPrint) f.setLine( "Results_1N findMatch11 ( Bitmap img1, Bitmap img2)" );
			return abmnls.search11( img1 );
		}
		/// <summary>
		/// On a load failure this returns a newly constructed Results_1N rather than null, so
		/// callers always receive an object.
		/// </summary>
		public Peldador.TransApplet70.Results_1N.Results_1N findMatch11( String sPath )
		{
			if( canPrint) f.setLine( "Results_1N findMatch11 ( string path1, string path2)" );
			Bitmap img1 = null;
			try{ img1 = new Bitmap( sPath ); }
			catch{ appendText( "Invalid input image paths!\n" ); return new Peldador.TransApplet70.Results_1N.Results_1N( ); }
		
			// The finally disposes the bitmap this method created, whether the search returns or
			// throws.
			try{ return findMatch11( img1 ); }
			finally{ img1.Dispose( ); }
		}

		private void test( String[] sDir )
		{
			for( int i = 0; i < sDir.Length; i++ )
				appendText( sDir[ i ] + "\n" );
		}

		public Peldador.TransApplet70.Results_1N.Results_1N findMatch1N ( String[] fileList )
		{
			if( canPrint ) appendText( "Results_1N findMatch1N ( *** string [] fileList)+\n" );
			return abmnls.findMatch1N( fileList );
		}

		/// <summary>
		/// Matches a list against itself by passing fileList as both the key list and the library
		/// list; c1File is passed on unchanged.
		/// </summary>
		public bool findMatchNN ( String[] fileList, String c1File )
		{
			if( canPrint) f.setLine( "findMatchNN (string [] fileList, string c1File)" );
			return findMatchNM( fileList, fileList, c1File );
		}

		public bool findMatchNM ( String[] keyList, String[] libraryList, String c1File )
		{
			if( canPrint) f.setLine( "findMatchNM (string [] fileList1, string [] fileList2, string c1File)" );
			return abmnls.findMatchNM( keyList, libraryList, c1File );
		}

		/// <summary>
		/// Same self-comparison as the overload above, with the rectangle forwarded as well.
		/// </summary>
		public bool findMatchNN ( String[] fileList, int x, int y, int w, int h, String c1File )
		{
			if( canPrint) f.setLine( "findMatchNN (string [] fileList, string c1File)" );
			return findMatchNM( fileList, fileList, x, y, w, h, c1File );
		}

		public bool findMatchNM ( String[] keyList, String[] libraryList, int x, int y, int w, int h, String c1File )
		{
			if( canPrint) f.setLine( "findMatchNM (string [] fileList1, string [] fileList2, string c1File)" );
			return abmnls.findMatchNM( keyList, libraryList, x, y, w, h, c1File );
		}
		#endregion
	}
}
