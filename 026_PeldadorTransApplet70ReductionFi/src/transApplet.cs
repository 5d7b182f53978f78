namespace Peldador.TransApplet70.ReductionFilter70
{

	public class ReductionFilter70  : I_ReductionFilter70
	{
		/**
	 * The translation layer is used to isolate users from
	 * the low-level engine. So we only need to learn the public methods
	 * of the translation layer.
	 */
		internal  abmTranslationLayer abmtrl;


		/**
	 * A string for testing use
	 */
		public  string message = "ReductionFilter70";


		/**
	 * Creation method used as initialization of this class.
	 */
		public ReductionFilter70()
		{

			abmtrl= new abmTranslationLayer(this);

		}

		public   string [] getReductionFilterNames()
		{
			return abmtrl.abmtrlo.ReductionFilterNames;
		}

		public  int getReductionFilterDefaultIndex()
		{
			return abmtrl.abmtrlo.ReductionFilterDefaultIndex;
		}


		/**
	 * Setting the Reduction Filter.
	 * @param x the passed-in Reduction Filter index used as internal implementation.
	 */
		public  void setReductionFilter(int x)
		{
			abmtrl.abmtrlo.setReduction(x);
		}


		/**
	 * Get the Reduction Filter
	 * @return the current Reduction Filter index.
	 */
		public  int getReductionFilter()
		{
			return abmtrl.abmtrlo.getReduction();
		}


		/**
	* Get the status of the Reduction filter.
	* @return the current status of the Reduction filter.
	*/
		public  bool getReductionFilterStatus()
		{
			return abmtrl.abmtrlo.getReductionStatus();
		}


		/**
	* Set the status of the Reduction filter.
	* @param b passed-in Reduction filter status.
	*/
		public  void setReductionFilterStatus(bool b)
		{
			abmtrl.abmtrlo.setReductionStatus(b);
		}


		/**
	 * Get Neural Net width and height
	 * @return current width and height of the Neural net version.
	 */
		public  int getNeuralNetWAndH()
		{
			return abmtrl.abmtrlo.getNeuralNetWAndH();
		}


		/**
	 * Setting Neural Net width and height.
	 * @param i the passed-in width and height of the Neural Net,
	 * and used for internal scaling for higher graphics quality.
	 */
		public  void setNeuralNetWAndH(int i)
		{
			abmtrl.abmtrlo.setNeuralNetWAndH(i);
		}


		/**
			 * Setting of Segmentation Cut.
			 * @param x amout of adaptation needed for this process.
			 */
		public  void setSegmentCut(int x)
		{
			abmtrl.abmtrlo.setSegmentCut(x);
		}


		/**
	 * Getting the current Segmentation Cut.
	 * @return the current segmentation Cut.
	 */
		public  int getSegmentCut()
		{
			return abmtrl.abmtrlo.getSegmentCut();
		}


		/**
	 * Setting the Cut size threshold.
	 * It will defines the Minimum size of the Cuts so small Cuts
	 * will be eliminated.
	 * @param x the passed-in Cut Size which will be used for slicing.
	 */
		public  void setSizeCut(int x)
		{
			abmtrl.abmtrlo.setImageSize(x);
		}


		/**
	 * Getting the Cut size threshold.
	 * @return the current cut size threshold.
	 */
		public  int getSizeCut()
		{
			return abmtrl.abmtrlo.getImageSize();
		}


		/**
	 * Setting the smallest cut border.
	 * @param x a passed-in cut border number.
	 */
		public  void setBorderCut(int x)
		{
			abmtrl.abmtrlo.setBorderCut(x);
		}


		/**
		 *
		 * @return the Border cut number
		 */
		public  int getBorderCut()
		{
			return abmtrl.abmtrlo.getBorderCut();
		}


		/**
		 * Seting the look at x value
		 * This value is equal to the x coordinates value for the upper right corner of the look-at rectangle display
		 * @param x is the x coordinates value for the upper right corner of the look-at rectangle display
		 */
		public  void setLookAtX(int x)
		{
			abmtrl.abmtrlo.setLookAtX(x);
		}


		/**
	 * Getting the current look at x value
	 * This value is equal to the x coordinates value for the upper right corner of the look-at rectangle display
	 * @return the current look at X
	 */

		public  int getLookAtX()
		{
			return abmtrl.abmtrlo.getLookAtX();
		}



		/**
	 * Set the look at y value
	 * This value is equal to the y coordinates value for the upper right corner of the look-at rectangle display
	 * @param x the passed-in look at Y value
	 */
		public  void setLookAtY(int x)
		{
			abmtrl.abmtrlo.setLookAtY(x);
		}



		/**
	 * Getting the current look at Y value
	 * This value is equal to the y coordinates value for the upper right corner of the look-at rectangle display
	 * @return the current look at Y value
	 */
		public  int getLookAtY()
		{
			return abmtrl.abmtrlo.getLookAtY();
		}


		/**
		 * Setting the look at x length value
		 * This value is equal to the length of the horizontal side of the rectangle
		 * @param x the passed-in length of the look-at rectangle horizontal side
		 */
		public  void setLookAtXLength(int x)
		{
			abmtrl.abmtrlo.setLookAtXLength(x);
		}



		/**
	 * Getting the current look at x Lenth value
	 * This value is equal to the length of the horizontal side of the rectangle
	 * @return the current look at X length value
	 */

		public  int getLookAtXLength()
		{
			return abmtrl.abmtrlo.getLookAtXLength();
		}



		/**
	 * Seting the look at y length
	 * This value is equal to the length of the vertical side of the rectangle
	 * @param x the passed-in look at Y length
	 */
		public  void setLookAtYLength(int x)
		{
			abmtrl.abmtrlo.setLookAtYLength(x);
		}



		/**
	 * Getting the current look at y length
	 * This value is equal to the length of the vertical side of the rectangle
	 * @return the current look at y length
	 */

		public  int getLookAtYLength()
		{
			return abmtrl.abmtrlo.getLookAtYLength();
		}

		// get Message
		/**
	* Get the message passed-in from the class, this method is for
	* testing use.
	* @return the internal message.
	*/
		public  string getMessage()
		{
			return message;
		}



		//set Message
		/**
	* Set the message for testing use.
	* @param s set the internal message from external source.
	*/
		public  void setMessage(string s)
		{
			message = s;
		}



		//getting information
		/**
	 * Getting information about this class.
	 * @return the messages about this class.
	 */
		public  string getInfomation()
		{
			return "Peldador.TransApplet";
		}


		public  string toString()
		{
			return "http://vendor.example";
		}


		/**
		 * Setting the source image to feed into the translation layer.
		 * @param b the passed-in source image Bitmap.
		 */
		public  void setImage(System.Drawing.Bitmap b)
		{
			abmtrl.abmtrlo.setImage(b);
		}


		/**
	 * Getting the current source image from the translation layer
	 * @return the current source image from the translation layer.
	 */
		public  System.Drawing.Bitmap getImage()
		{
			return abmtrl.abmtrlo.getImage();
		}



		/**
	 * Getting the result image in int[] format. This image represents an image
	 * the same dimension as the source image which was submitted
	 * through setImage(Bitmap b).
	 * @return  Representing the destination image in int[].
	 */
		public  int [] getPixels()
		{
			return abmtrl.abmtrlo.getPixelsOriginal();
		}


		public   int [] getArray()
		{
			return abmtrl.abmtrlo.getArray();
		}

		public  int getArrayWidth()
		{
			return abmtrl.abmtrlo.getArrayWidth();
		}

		public  int getArrayHeight()
		{
			return abmtrl.abmtrlo.getArrayHeight();
		}

		public  int [] getArrayX()
		{
			return abmtrl.abmtrlo.getArrayX();
		}

		public    int [] getArrayY()
		{
			return abmtrl.abmtrlo.getArrayY();
		}
		public  int getS()
		{
			return abmtrl.abmtrlo.getSum();
		}

		public  int [] getArrayR()
		{
			return abmtrl.rgb.getArrayR();
		}

		public  int [] getArrayG()
		{
			return abmtrl.rgb.getArrayG();
		}

		public  int [] getArrayB()
		{
			return abmtrl.rgb.getArrayB();
		}
	}

	/// <summary>
	/// Public interface of the reduction filter.
	/// </summary>
	public interface I_ReductionFilter70
	{

		string[] getReductionFilterNames();
		int getReductionFilterDefaultIndex();

		void setReductionFilter(int x);
		int getReductionFilter();
		bool getReductionFilterStatus();

		int getNeuralNetWAndH();
		void setNeuralNetWAndH(int i);
		void setSegmentCut(int x);
		int getSegmentCut();
		void setSizeCut(int x);
		int getSizeCut();
		void setBorderCut(int x);
		int getBorderCut();
		void setLookAtX(int x);
		int getLookAtX();
		void setLookAtY(int x);
		int getLookAtY();
		void setLookAtXLength(int x);
		int getLookAtXLength();
		void setLookAtYLength(int x);
		int getLookAtYLength();
		string getMessage();
		string getInfomation();
		string toString();
		void setImage(System.Drawing.Bitmap b);
		int [] getPixels();
		int [] getArray();
		int getArrayWidth();
		int getArrayHeight();
		int [] getArrayX();
		int [] getArrayY();
		int getS();
	}
}
