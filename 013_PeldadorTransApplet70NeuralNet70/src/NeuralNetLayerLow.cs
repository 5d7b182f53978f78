/*
 * Stores ints in pages allocated only as they fill, and sets the segment and recognition
 * parameters of a neural-net layer. PagedIntList splits one running position into a frame index
 * and an offset, allocating each frame of 15000 ints when the first value lands in it.
 * NeuralNetLayerLow's setters share one pattern: clamp or replace the input, store it in
 * abmnlabmdata, then, only when it differs from its _old copy, log it and, for most, pass it on
 * through abmHelperSeg.updateABM. Those forwarding setters need initNN to have run, since
 * abmHelperSeg is created there.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.BioFilter70; 
using Peldador.TransApplet70.ImagePacket70; 
using Peldador.TransApplet70.NeuralFilter70; 
using Peldador.TransApplet70.ReductionFilter70; 
using Peldador.TransApplet70.ImageSignatureFilter70; 

namespace Peldador.TransApplet70.NeuralNet70
{
	internal class PagedIntList
	{
		/// <summary>
		/// Capacity is Max_frame frames of limit ints each, 150,000,000 values in all.
		/// </summary>
		private const int Max_frame = 10000;
		private const int limit = 15000;
		private int [][]data;
		/// <summary>
		/// Both positions start at -1, meaning empty. lastPos is the index of the last stored
		/// value, and currPos is the read and write cursor.
		/// </summary>
		private long currPos;
		private long lastPos;
		private int frame;
		private int offset;
		/// <summary>
		/// Index of the last allocated frame, so it is one less than the frame count: -1 when
		/// empty, 0 after the first insert.
		/// </summary>
		private int pages;
		public PagedIntList()
		{
			data = new int[Max_frame][];
			while( data == null)
				data = new int[Max_frame][];
			lastPos = currPos = pages = -1;
		}

		public bool IsEmpty()
		{
			return lastPos == -1;
		}

		/// <summary>
		/// The product is cast to long so the capacity is computed without int overflow.
		/// </summary>
		public bool IsFull()
		{	
			return lastPos == ( long )Max_frame * limit;
		}

		/// <summary>
		/// Drops every frame and returns to the empty -1 state.
		/// </summary>
		public void Clear()
		{
			data = new int[Max_frame][];
			while( data == null)
				data = new int[Max_frame][];
			lastPos = currPos = pages = -1;
		}

		/// <summary>
		/// Puts the cursor on the first item (0), not on the -1 start state. On an empty list,
		/// EndOfList is then true at once, because 0 &gt; -1.
		/// </summary>
		public void Reset() 
		{
			currPos = 0;
		}

		public  bool EndOfList() 
		{
			return currPos > lastPos;
		} 

		public int frame_num() 
		{
			return ( int )( currPos / limit );
		}

		public int offset_num() 
		{
			return ( int )( currPos % limit );
		}

		public int page_num() 
		{
			return pages;
		}

		public void Advance() 
		{
			currPos++;
		}

		public void AdvanceN( int N ) 
		{
			currPos += N;
		} 

		public void backN( int N) 
		{
			currPos -= N;
		} 

		/// <summary>
		/// Splits currPos the same way as frame_num and offset_num. For example, 15002 gives frame
		/// 1, offset 2. The caller must keep currPos within 0..lastPos, because AdvanceN and backN
		/// move it without checks.
		/// </summary>
		public int CurrentItem()
		{ 
			int x = ( int )( currPos / limit );
			int y = ( int )( currPos % limit );
			return data[x][y];
		}

		/// <summary>
		/// Writes at the cursor after advancing it, so it appends only when currPos equals lastPos
		/// beforehand. The first insert moves -1 to 0, allocates frame 0 and sets pages to 0.
		/// Insert number 15001 reaches position 15000, which is frame 1, offset 0, so a new frame
		/// is allocated.
		/// </summary>
		public void InsertAfter( int someChar ) 
		{
			currPos ++;
			lastPos ++;
			frame = frame_num();
			offset = offset_num();
			if( offset == 0 )
			{
				data[ frame ] = new int[limit];
				while( data[ frame ] == null )
					data[ frame ] = new int[limit];
				pages ++;
			}
			data[frame][offset] = someChar;
		}

		public void finaliza()
		{

		}
	}

	internal class NeuralNetLayerLow:NeuralNetLayerData
	{
		internal int NeuralNetDefaultIndex = 0;
		/// <summary>
		/// Six display names, and NeuralNetDefaultIndex 0 selects the first.
		/// </summary>
		internal String[] NeuralNetNames = { "Neural Net: 100x100",
											   "Neural Net: 90x90",
											   "Neural Net: 80x80",
											   "Neural Net: 70x70",
											   "Neural Net: 60x60",
											   "Neural Net: 50x50",
										   };
		public NeuralNetLayerLow(NeuralNet70 a1, Peldador.TransApplet70.ImagePacket70.ImagePacket70 imagePacket1, Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 reductionFilter1, ImageSignatureFilter signatureFilter1 , BioFilter bf701, NeuralFilter nf701):base( a1, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701)
		{
		}

		/// <summary>
		/// Start clamps run before length clamps. Each length clamp sees the start value already
		/// clamped and may move it back.
		/// </summary>
		public void setSegment( int x1, int y1, int x2, int y2, int ImgW, int imgH )
		{
			setSegmentX( x1, ImgW );
			setSegmentY( y1, imgH );
			setSegmentXlength( x2 , ImgW );
			setSegmentYLength( y2 , imgH);
			appendText( "Training segment: (" + abmnlabmdata.x00 + "," + abmnlabmdata.y00 +
							";" + abmnlabmdata.x11 + "," + abmnlabmdata.y11 + " )\n");
		}
		/// <summary>
		/// A segment with both start and size 0 is stored unclamped.
		/// </summary>
		private bool doNotBother( int i1, int i2 )
		{
			if( i1 == 0 && i2 == 0 ) 
				return true;
			return false;
		}
		/// <summary>
		/// Clamps the start to 0..imgW-2, makes the width at least 1, and shrinks the width so that
		/// start plus width is at most imgW-1. With imgW=100, start 120 and width 50: the start
		/// becomes 98, and the width becomes 99-98 = 1.
		/// </summary>
		private void xStart_click( int imgW )
		{
			int x1 = 0;
			int wx1 = imgW;

			x1 = abmnlabmdata.x00;
			wx1 = abmnlabmdata.x11;

			if( doNotBother( x1, wx1 ) )
			{
				abmnlabmdata.x00 = x1;
				abmnlabmdata.x11 = wx1;
				return;
			}

			if( x1 < 0 ) x1 = 0;
			if( x1 > imgW - 2 ) x1 = imgW - 2;
			if( wx1 < 1 ) wx1 = 1;
			if( x1 + wx1 > imgW - 1 ) wx1 = imgW - 1 - x1;

			abmnlabmdata.x00 = x1;
			abmnlabmdata.x11 = wx1;
		}
		/// <summary>
		/// Clamps the width to 1..imgW-1, and keeps the width but moves the start left when the
		/// segment would pass imgW-1. With imgW=100, start 60 and width 50: 110 &gt;= 99, so the
		/// start becomes 99-50 = 49.
		/// </summary>
		private void xLength_click(int imgW)
		{			
			int x1 = 0;
			int wx1 = imgW;
			x1 = abmnlabmdata.x00;
			wx1 = abmnlabmdata.x11;

			if( doNotBother( x1, wx1 ) )
			{
				abmnlabmdata.x00 = x1;
				abmnlabmdata.x11 = wx1;
				return;
			}
			if( x1 < 0 ) x1 = 0;
			if( x1 > imgW - 2 ) x1 = imgW - 2;
			if( wx1 < 1 ) wx1 = 1;
			if( wx1 > imgW - 1 ) wx1 = imgW - 1;
			if( x1 + wx1 >= imgW - 1) x1 = imgW - 1 - wx1;

			abmnlabmdata.x00 = x1;
			abmnlabmdata.x11 = wx1;
		}

		/// <summary>
		/// Vertical copy of xStart_click, using imgH.
		/// </summary>
		private void yStart_click( int imgH)
		{
			int y1 = 0;
			int wy1 = 0;

			y1 = abmnlabmdata.y00;
			wy1 = abmnlabmdata.y11;

			if( doNotBother( y1, wy1 ) )
			{
				abmnlabmdata.y00 = y1;
				abmnlabmdata.y11 = wy1;
				return;
			}
			if( y1 < 0 ) y1 = 0;
			if( y1 > imgH - 2 ) y1 = imgH - 2;
			if( wy1 < 1 ) wy1 = 1;
			if( y1 + wy1 > imgH - 1 ) wy1 = imgH - 1 - y1;
			abmnlabmdata.y00 = y1;
			abmnlabmdata.y11 = wy1;
		}

		/// <summary>
		/// Vertical copy of xLength_click: with imgH=80, start 70 and width 30, the start becomes
		/// 79-30 = 49.
		/// </summary>
		private void yLength_click(int imgH )
		{			
			int y1 = 0;
			int wy1 = 0;
			y1 = abmnlabmdata.y00;
			wy1 = abmnlabmdata.y11;
			if( doNotBother( y1, wy1 ) )
			{
				abmnlabmdata.y00 = y1;
				abmnlabmdata.y11 = wy1;
				return;
			}

			if( y1 < 0 ) y1 = 0;
			if( y1 > imgH - 2 ) y1 = imgH - 2;
			if( wy1 < 1 ) wy1 = 1;
			if( wy1 > imgH - 1 ) wy1 = imgH - 1;
			if( y1 + wy1 >= imgH - 1) y1 = imgH - 1 - wy1;

			abmnlabmdata.y00 = y1;
			abmnlabmdata.y11 = wy1;
		}


		#region  setSetgment_static
		/// <summary>
		/// The clamp here runs against whatever width is already stored, since the new width is set
		/// later by setSegmentXlength.
		/// </summary>
		public void setSegmentX( int x, int imgW )
		{
			abmnlabmdata.x00 = x;
			abmnlabmdata.xw = imgW;
			xStart_click( imgW );
			setSegmentXMessage();
		}

		public int getSegmentX()
		{
			return abmnlabmdata.x00;
		}

		public void setSegmentY( int x, int imgH)
		{
			abmnlabmdata.y00 = x;
			abmnlabmdata.yh = imgH;
			yStart_click( imgH );
			setSegmentYMessage();
		}

		public int getSegmentY()
		{
			return abmnlabmdata.y00;
		}
		/// <summary>
		/// Setting the width may also change x00 through xLength_click.
		/// </summary>
		public void setSegmentXlength( int x, int imgW )
		{
			abmnlabmdata.x11 = x;
			abmnlabmdata.xw = imgW;
			xLength_click( imgW );
			setSegmentXLengthMessage();
		}

		public int getSegmentXlength()
		{
			return abmnlabmdata.x11;
		}
		public void setSegmentYLength( int x, int imgH)
		{
			abmnlabmdata.y11 = x;
			abmnlabmdata.yh = imgH;
			yLength_click( imgH );
			setSegmentYLengthMessage();
		}

		public int getSegmentYLength()
		{
			return abmnlabmdata.y11;
		}

		/// <summary>
		/// Each message helper logs only on change, then updates its _old copy so that repeated
		/// equal values stay silent.
		/// </summary>
		private void setSegmentXMessage()
		{
			if( abmnlabmdata.x00_old != abmnlabmdata.x00 )
			{
				appendText( "Segment: x = " + abmnlabmdata.x00 + "\n" );
				abmnlabmdata.x00_old = abmnlabmdata.x00;
			}
		}

		private void setSegmentYMessage()
		{
			if( abmnlabmdata.y00_old != abmnlabmdata.y00 )
			{
				appendText( "Segment y = " + abmnlabmdata.y00 + "\n" );
				abmnlabmdata.y00_old = abmnlabmdata.y00;
			}
		}

		private void setSegmentXLengthMessage()
		{
			if( abmnlabmdata.x11_old != abmnlabmdata.x11)
			{
				appendText( "Segment: h = " + abmnlabmdata.x11 + "\n" );
				abmnlabmdata.x11_old = abmnlabmdata.x11;
			}
		}

		private void setSegmentYLengthMessage()
		{
			if( abmnlabmdata.y11_old != abmnlabmdata.y11 )
			{
				appendText( "Segment h = " + abmnlabmdata.y11 + "\n" );
				abmnlabmdata.y11_old = abmnlabmdata.y11;
			}
		}
		#endregion //setSegment_static

		#region NN_parameters_static
		/// <summary>
		/// Accepts 0 or 3..6 and replaces any other value with 3. Slot 4 of updateABM is sent only
		/// on change.
		/// </summary>
		public void setSymmetry( int i ) 
		{
			if( i == 0 || ( i >= 3 && i <= 6 ) )
				abmnlabmdata.iSymmetry = i;
			else
				abmnlabmdata.iSymmetry = 3;
			if( abmnlabmdata.iSymmetry != abmnlabmdata.iB_Symmetry_old )
			{
				abmnlabmdata.iB_Symmetry_old = abmnlabmdata.iSymmetry;
				abmHelperSeg.updateABM( 4, abmnlabmdata.iSymmetry );
				// Only a value of 0 can reach the final else, so its reset to 0 changes nothing.
				if( abmnlabmdata.iSymmetry == 3) 
					appendText( "Translation Symmetry!\n" );
				else 
					if ( abmnlabmdata.iSymmetry == 4 ) 
					appendText( "Scaling Symmetry!\n" );
				else 
					if( abmnlabmdata.iSymmetry == 5 ) 
					appendText( "Rotation Symmetry!\n" );
				else 
					if( abmnlabmdata.iSymmetry == 6 ) 
					appendText( "Rotation + Scaling Symmetry!\n" );
				
				else { appendText( "No Symmetry!\n" ); abmnlabmdata.iSymmetry = 0; }
			}
		}

		public int getSymmetry()
		{
			return abmnlabmdata.iSymmetry;
		}

		/// <summary>
		/// Accepts 0..2 and replaces other values with 0. When canPrint is set, the value that abm
		/// reports back after the update is echoed.
		/// </summary>
		public void setTranslationType( int i )
		{
			if( i >= 0 && i <=2 )
				abmnlabmdata.iB_translationType = i;
			else
				abmnlabmdata.iB_translationType = 0;

			if( abmnlabmdata.iB_translationType_old != abmnlabmdata.iB_translationType )
			{
				appendText( "Translation Type: " + abmnlabmdata.iB_translationType + "\n" );
				abmnlabmdata.iB_translationType_old = abmnlabmdata.iB_translationType;
				abmHelperSeg.updateABM( 6, abmnlabmdata.iB_translationType );
				if( canPrint ) 
					appendText( "" + abmInterface.abm.getTranslationType() + "\n" );
			}
		}

		public int getTranslationType()
		{
			return abmnlabmdata.iB_translationType;
		}

		/// <summary>
		/// Accepts 0..3 and replaces other values with 0, forwarding to slot 7.
		/// </summary>
		public void setScalingType( int i )
		{
			if( i >= 0 && i <=3 )
				abmnlabmdata.iB_scalingType = i;
			else
				abmnlabmdata.iB_scalingType = 0;

			if( abmnlabmdata.iB_scalingType_old != abmnlabmdata.iB_scalingType )
			{
				appendText( "Scaling Type: "  + abmnlabmdata.iB_scalingType + "\n" );
				abmnlabmdata.iB_scalingType_old = abmnlabmdata.iB_scalingType;
				abmHelperSeg.updateABM( 7, abmnlabmdata.iB_scalingType );
				if( canPrint )
					appendText( "" + abmInterface.abm.getScalingType() + "\n" );
			}
		}

		public int getScalingType()
		{
			return abmnlabmdata.iB_scalingType;
		}

		/// <summary>
		/// Accepts 0..5 and replaces other values with 0, forwarding to slot 8.
		/// </summary>
		public void setRotationType( int i )
		{
			if( i >=0 && i <= 5)
				abmnlabmdata.iB_rotationType = i;
			else
				abmnlabmdata.iB_rotationType = 0;

			if( abmnlabmdata.iB_rotationType_old != abmnlabmdata.iB_rotationType )
			{
				abmnlabmdata.iB_rotationType_old = abmnlabmdata.iB_rotationType;
				abmHelperSeg.updateABM( 8, abmnlabmdata.iB_rotationType );
				if( canPrint )
					appendText( "" + abmInterface.abm.getRotationType() + "\n" );
				// The message is chosen from the raw argument i, not the stored value. With i=9, 0
				// is stored, and the final else logs "360 Rotation.".
				if( i == 0 ) 
					appendText( "360 Rotation.\n" );
				else 
					if( i == 1 ) 
					appendText( "-5 to 5 Rotation.\n" );
				else 
					if( i == 2 ) 
					appendText( "-10 to 10 Rotation.\n" );
				else 
					if( i == 3 ) 
					appendText( "360 Rotation, Accurate.\n" );
				else 
					if( i == 4 ) 
					appendText( "360 Rotation, More Accurate.\n" );
				else 
					if( i == 5 ) 
					appendText( "360 Rotation, Most Accurate.\n" );

				else {appendText( "360 Rotation.\n" ); abmnlabmdata.iB_rotationType = 0; }
			}
		}

		public int getRotationType()
		{
			return abmnlabmdata.iB_rotationType;
		}

		/// <summary>
		/// Accepts 0..50; other values become 5, not 0.
		/// </summary>
		public void setBlurring( int i )
		{
			if( i >= 0 && i <= 50 )
				abmnlabmdata.iT_blurring = i;
			else
				abmnlabmdata.iT_blurring = 5;
			if( abmnlabmdata.iT_blurring_old != abmnlabmdata.iT_blurring )
			{
				appendText( "Blurring: "  + abmnlabmdata.iT_blurring + "\n" );
				abmnlabmdata.iT_blurring_old = abmnlabmdata.iT_blurring;
				abmHelperSeg.updateABM( 9, abmnlabmdata.iT_blurring );
				if( canPrint )
					appendText( "" + abmInterface.abm.getBlurring() + "\n" );
			}
		}

		public int getBlurring()
		{
			return abmnlabmdata.iT_blurring;
		}

		/// <summary>
		/// Accepts 0..100; other values become 50.
		/// </summary>
		public void setSensitivity( int i )
		{
			if( i >= 0 && i <= 100 )
				abmnlabmdata.iT_sensitivity = i;
			else
				abmnlabmdata.iT_sensitivity = 50;
			if( abmnlabmdata.iT_sensitivity_old != abmnlabmdata.iT_sensitivity )
			{
				appendText( "Sensitivity: "  + abmnlabmdata.iT_sensitivity + "\n" );
				abmnlabmdata.iT_sensitivity_old = abmnlabmdata.iT_sensitivity;
				abmHelperSeg.updateABM( 10, abmnlabmdata.iT_sensitivity );
				if( canPrint )
					appendText( "" +  abmInterface.abm.getSensitivity() + "\n" );
			}
		}

		public int getSensitivity()
		{
			return abmnlabmdata.iT_sensitivity;
		}

		/// <summary>
		/// Accepts 0..100; other values become 100. The echo reads abm's internal threshold.
		/// </summary>
		public void setInternalWeightCut( int i )
		{
			if( i >= 0 && i <= 100 )
				abmnlabmdata.iT_internalWeightCut = i;
			else
				abmnlabmdata.iT_internalWeightCut = 100;
			if( abmnlabmdata.iT_internalWeightCut_old != abmnlabmdata.iT_internalWeightCut )
			{
				appendText( "Internal Weight Cut: "  + abmnlabmdata.iT_internalWeightCut + "\n" );
				abmnlabmdata.iT_internalWeightCut_old = abmnlabmdata.iT_internalWeightCut;
				abmHelperSeg.updateABM( 11, abmnlabmdata.iT_internalWeightCut );
				if( canPrint )
					appendText( "" + abmInterface.abm.getInternalThreshold() + "\n" );
			}
		}

		public int getInternalWeightCut()
		{
			return abmnlabmdata.iT_internalWeightCut;
		}

		/// <summary>
		/// Has no upper bound; negative values become 0. It is only stored and logged, never sent
		/// to abm.
		/// </summary>
		public void setExternalWeightCut( int i )
		{
			if( i >= 0 )
				abmnlabmdata.iT_externalWeightCut = i;
			else
				abmnlabmdata.iT_externalWeightCut = 0;
			if( abmnlabmdata.iT_externalWeightCut_old != abmnlabmdata.iT_externalWeightCut )
			{
				appendText( "External Weight Cut: "  + abmnlabmdata.iT_externalWeightCut + "\n" );
				abmnlabmdata.iT_externalWeightCut_old = abmnlabmdata.iT_externalWeightCut;
			}
		}

		public int getExternalWeightCut()
		{
			return abmnlabmdata.iT_externalWeightCut;
		}

		/// <summary>
		/// Accepts 0 or 1; other values become 0, forwarding to slot 13.
		/// </summary>
		public void setSegmentSize( int i )
		{
			if( i >= 0 && i <= 1 )
				abmnlabmdata.iB_segmentSize = i; 
			else
				abmnlabmdata.iB_segmentSize = 0;
			if( abmnlabmdata.iB_segmentSize_old != abmnlabmdata.iB_segmentSize )
			{
				appendText( "Segment Size: "  + abmnlabmdata.iB_segmentSize + "\n" );
				abmnlabmdata.iB_segmentSize_old = abmnlabmdata.iB_segmentSize;
				abmHelperSeg.updateABM( 13, abmnlabmdata.iB_segmentSize );
				if( canPrint )
					appendText( "abm.getSegmentSize = " + abmInterface.abm.getSegmentSize() + "\n" );
			}
		}

		public int getSegmentSize()
		{
			return abmnlabmdata.iB_segmentSize;
		}

		/// <summary>
		/// Accepts 0..5; other values become 1, not 0.
		/// </summary>
		public void setImageType( int i )
		{
			if( i >= 0 && i < 6 )
				abmnlabmdata.iB_imageType = i;
			else
				abmnlabmdata.iB_imageType = 1;
			if( abmnlabmdata.iB_imageType_old != abmnlabmdata.iB_imageType )
			{
				appendText( "Image Type: "  + abmnlabmdata.iB_imageType + "\n" );
				abmnlabmdata.iB_imageType_old = abmnlabmdata.iB_imageType;
				abmHelperSeg.updateABM( 14, abmnlabmdata.iB_imageType );
				if( canPrint )
					appendText( "" + abmInterface.abm.getImageType() + "\n" );
			}
		}

		public int getImageType()
		{
			return abmnlabmdata.iB_imageType;
		}

		/// <summary>
		/// Accepts 0 or 1; other values become 0. It is stored and logged only.
		/// </summary>
		public void setFileDisplayType( int i )
		{
			if( i >= 0 && i <= 1 )
				abmnlabmdata.iB_fileDisplayType = i;
			else
				abmnlabmdata.iB_fileDisplayType = 0;
			if( abmnlabmdata.iB_fileDisplayType_old != abmnlabmdata.iB_fileDisplayType )
			{
				appendText( "File Type: "  + abmnlabmdata.iB_fileDisplayType + "\n" );
				abmnlabmdata.iB_fileDisplayType_old = abmnlabmdata.iB_fileDisplayType;
			}
		}

		public int getFileDisplayType( )
		{
			return abmnlabmdata.iB_fileDisplayType;
		}

		public int getAutoSegment( )
		{
			return abmnlabmdata.iB_autoSegment;
		}

		/// <summary>
		/// Accepts 0..6; other values become 0. The mode text has no trailing newline, and the
		/// value is not sent to abm.
		/// </summary>
		public void setAutoSegment( int x ) 
		{
			if( x >= 0 && x <= 6 )
				abmnlabmdata.iB_autoSegment = x; 
			else
				abmnlabmdata.iB_autoSegment = 0;
			if( abmnlabmdata.iB_autoSegment_old != abmnlabmdata.iB_autoSegment )
			{
				appendText( "AutoSegment Type: "  + abmnlabmdata.iB_autoSegment + "\n" );
				abmnlabmdata.iB_autoSegment_old = abmnlabmdata.iB_autoSegment;
				if( abmnlabmdata.iB_autoSegment == 0 ) appendText( "Manually Select Segment (x,y,w,h)" );
				else if( abmnlabmdata.iB_autoSegment == 1 ) appendText( "Automatically Select Segment: 5" );
				else if( abmnlabmdata.iB_autoSegment == 2 ) appendText( "Automatically Select Segment: 10" );
				else if( abmnlabmdata.iB_autoSegment == 3 ) appendText( "Automatically Select Segment: 15" );
				else if( abmnlabmdata.iB_autoSegment == 4 ) appendText( "Automatically Select Segment: 20" );
				else if( abmnlabmdata.iB_autoSegment == 5 ) appendText( "Automatically Select Segment: 25" );
				else if( abmnlabmdata.iB_autoSegment == 6 ) appendText( "Automatically Select Segment: 30" );
			}
		}

		/// <summary>
		/// Any value other than a.TRAINED is stored as a.BYPASS.
		/// </summary>
		public void setNeuralNetMode( int x )
		{
			if( x == a.TRAINED ) 
				abmnlabmdata.iB_neuralNetMode = a.TRAINED;
			else
				abmnlabmdata.iB_neuralNetMode = a.BYPASS;
			if( abmnlabmdata.iB_neuralNetMode_old != abmnlabmdata.iB_neuralNetMode )
			{
				appendText( "Neural Net Mode: "  + abmnlabmdata.iB_neuralNetMode + "\n" );
				abmnlabmdata.iB_neuralNetMode_old = abmnlabmdata.iB_neuralNetMode;
			}
		}

		public int getNeuralNetMode( )
		{
			return abmnlabmdata.iB_neuralNetMode;
		}

		/// <summary>
		/// Accepts 0 or 1; other values become 0. It is stored and logged only.
		/// </summary>
		public void setDoubleImageProcessing( int x )
		{
			if( x >= 0 && x <= 1 ) 
				abmnlabmdata.iB_doubleImageProcessing = x;
			else
				abmnlabmdata.iB_doubleImageProcessing = 0;
			if( abmnlabmdata.iB_doubleImageProcessing_old != abmnlabmdata.iB_doubleImageProcessing )
			{
				appendText( "Double Image Processing: "  + abmnlabmdata.iB_doubleImageProcessing + "\n" );
				abmnlabmdata.iB_doubleImageProcessing_old = abmnlabmdata.iB_doubleImageProcessing;
			}
		}

		public int getDoubleImageProcessing( )
		{
			return abmnlabmdata.iB_doubleImageProcessing;
		}
		#endregion
	}
}
