/*
 * Holds the shared state for the program's image-matching routines: fixed mode and symmetry codes,
 * tunable settings, and three integer lists that grow in 15000-item pages. setMinimum and
 * setMaximum read bm_order from its start and stop at the first item equal to EOL, so that value
 * must already be in the list. The abm31 methods move and write two cursors over the imgPos and
 * imgWeight arrays, which have to be assigned before anything is written.
 */
namespace Peldador.PolyApplet70 {

public class GlobalData {
	public const int EOL = 65000;
	public const int EOL0 = 6;
		public const int SymxTranslation1D = 1 ;
		public const int SymyTranslation1D = 1 ;
		public const int SymxScaling1D = 2 ;
		public const int SymyScaling1D = 2 ;
		public const int SymxTranslation2D = 3 ;
		public const int SymyTranslation2D = 3 ;
		public const int Symxytranslation2D = 3 ;
		public const int SymxScaling2D = 4 ;
		public const int SymyScaling2D = 4 ;
		public const int SymxyScaling2D = 4 ;
		public const int SymzRotate2D = 5 ;
		public const int SymzRotatexScaling2D = 6 ;
		public const int SymzRotateyScaling2D = 6 ;
		public const int SymzRotatexyScaling2D = 6 ;
		public const int abmNormalSensitive = 0 ;
    public const int abmSensitive = 1;
    public const int abmSensitivePlus = 2 ;
    public const int abmInsensitive = 3 ;
    public const int abmInsensitivePlus = 4 ;	
	public const int bm_TestTrainFile = 0;
	public const int bm_shareware = 0;

// Global Image informations
// X = column, Y = row


	public int neuralW = 100, neuralH = 100;

//******************* These are the legacy global variables which need to be phan out *************

	public int N ;
	public int n1, m1;
	public abmList bm_order;
	public abmList bm_index;
	public abmList bm_aux;

	public int MAXELEMENTS= 1000; // data[i][j]   i=class#,  j= record/character
	public int MAXCLASS= 31; // UpperCase set
	public int xSegStart, ySegStart, xSegLength, ySegLength, segAngle, minimumPixels, maximumPixels;
	public int smallTranSegmentx0, smallTranSegmenty0, smallTranSegmentx1, smallTranSegmenty1;
	public int smallTranSegmentXstart;
// Symmetry constants
	public int bm_Symx, bm_Symy, bm_SymxScale, bm_SymyScale, bm_SymzRotate, bm_SymStart=-1, bm_SymEnd=-1;
	public int bm_SymxDim = -1, bm_SymyDim = -1, bm_SymROI_X= -1, bm_SymROI_Y= -1, bm_SymROI_W = -1, bm_SymROI_H = -1;

	private int trainCode = 1762498456, retrainCode = 1456756769, recognitionCode = 1980567378;
	public int sensitivity = 50 ;
	public int weightCut = 100 ;
	public int blurring;
	public int rotationType, translationType, scalingType, type;
	public int segmentSize;

	public int[] imgPos ;
	public long[] imgWeight;
	public int imgPosI, imgWeightI;

// added for SDK
	public int SetOfSymmetryIndex;

// For Advisor Function
	public int advisorBlurringSum, advisorBlurringCount;
	public int advisorIntWeightSum, advisorIntWeightCount;
	public int advisorSensitivitySum, advisorSensitivityCount;

	public GlobalData() {
		bm_order = new abmList();
		bm_index = new abmList();
		bm_aux = new abmList();
	}
	public void abm31a() { imgPosI++; }
	public void abm31b() { imgWeightI++; }
	/// <summary>
	/// Setting a cursor to -1 means the next abm31a or abm31b call moves it to index 0, which is
	/// the first slot to write.
	/// </summary>
	public void abm31a1() { imgPosI = -1; }
	public void abm31b1() { imgWeightI = -1; }
	public void abm31a2( int x ) { imgPos[imgPosI] = x; }
	public void abm31b2( long x ) { imgWeight[imgWeightI] = x; }

	/// <summary>
	/// The running minimum starts at N, so N is returned if EOL is the first item; for example,
	/// with N 10000 and items 300, 120, EOL the result is 120.
	/// </summary>
	public void setMinimum() {
		int c1;
		int holding = N;
		bm_order.Reset();
		while ( bm_order.CurrentItem() != EOL ) {
			c1 = bm_order.CurrentItem();
			if ( holding > c1 )
				holding = c1;
			bm_order.Advance();
		}
		minimumPixels = holding;
	}

	/// <summary>
	/// The parameter N hides the field N. Only the six listed sizes have a gap, and any other size
	/// returns -1 whatever the sign; for example, sign -1 with N 4900 gives -25.
	/// </summary>
	public long weightGap(int sign, int N) {
		if (N==10000) return sign * 50;
		if (N==8100) return sign * 35;
		if (N==6400) return sign * 30;
		if (N==4900) return sign * 25;
		if (N==3600) return sign * 25;
		if (N==2500) return sign * 13;
		return -1;
	}

	/// <summary>
	/// The running maximum starts at 0, so a list that holds only EOL gives 0.
	/// </summary>
	public void setMaximum() {
		int c1;
		int holding = 0;
		bm_order.Reset();
		while ( bm_order.CurrentItem() != EOL ) {
			c1 = bm_order.CurrentItem();
			if ( holding < c1 )
				holding = c1;
			bm_order.Advance();
		}
		maximumPixels = holding;
	}

	/// <summary>
	/// Clears the three sum and count pairs before a new round of accumulation.
	/// </summary>
	public void advisor() {
		advisorBlurringSum = 0;
		advisorBlurringCount = 0;
		advisorIntWeightSum = 0;
		advisorIntWeightCount = 0;
		advisorSensitivitySum = 0;
		advisorSensitivityCount = 0;
	}
}

public class abmParameter {
   public int x1, x2, x3, x4, x5;
}

/// <summary>
/// Item position p is stored in frame p/15000 at offset p%15000, so position 31000 is in frame 2 at
/// offset 1000. Frames are allocated only as writes reach them.
/// </summary>
public class abmList {
   private const int Max_frame = 10000 ;
   private const int limit = 15000 ;
   private int[][] data;
   private long currPos, lastPos;
   private int frame, offset, pages;
   public abmList(  )  {
      data = new int[ Max_frame ][] ;
      while ( data == null ) data = new int[ Max_frame ][] ; 
      // -1 marks an empty list, and the first InsertAfter moves both positions to 0.
      lastPos = currPos = pages = -1 ;
   }
   public bool IsEmpty() { return lastPos == -1 ; }
   public bool IsFull() { return lastPos == 150000000 ; }
   public void Clear() {
      data = new int[ Max_frame ][] ;
      while ( data == null ) data = new int[ Max_frame ][] ;
      lastPos = currPos = pages = -1 ;
   }
   public void Reset() { currPos = 0 ; }
   /// <summary>
   /// Returns true once the cursor has moved past the last inserted item.
   /// </summary>
   public bool EndOfList() { return currPos > lastPos ; }
   public int frame_num() { return (int)(currPos / limit) ; }
   public int offset_num() { return (int)(currPos % limit) ; }
   public int page_num() {  return pages ; }
   public void Advance() { currPos ++ ; }
   public void AdvanceN( int N ) { currPos += N ; }
   public void backN( int N ) { currPos -= N ; }
   /// <summary>
   /// Only valid at positions that have already been written, because frames beyond the last write
   /// are not allocated.
   /// </summary>
   public int CurrentItem() {  
      int i, j;
      i = (int)(currPos / limit);
      j = (int)(currPos % limit);
      return data [ i ][ j ] ;
   }
   /// <summary>
   /// Writes to the slot after the cursor and moves both the cursor and lastPos forward by one. The
   /// list grows in order only while the cursor stays on the last item. A new frame is allocated
   /// whenever the write lands at offset 0, and pages counts those frames starting from -1.
   /// </summary>
   public void InsertAfter( int someChar ) {
      currPos ++ ;
      lastPos ++ ;
      frame = frame_num();
      offset = offset_num() ;
      if ( offset == 0 ) {
         data[ frame ]= new int[ limit ] ;
         while ( data[ frame ] == null ) data[ frame ]= new int[ limit ] ;
         pages ++ ;
      }
      data[frame][offset] = someChar;
   }
	public void finaliza() {}
} // End of List

public class NNResults {
	public int[] matchArray;
	public int x, y, w, h, r;
	public long score;
}
}
