/*
 * Holds the net's working settings as plain fields that the training and search code read and
 * write through the layer. These cover image size, training segment, transform types, thresholds,
 * segmentation and display options. A parallel set of _old fields starts with the same defaults.
 * Nothing in the shown code copies values between the two sets. Each training image overwrites xw
 * and yh, and autosegmentation overwrites the segment fields.
 */
namespace Peldador.TransApplet70.NeuralNet70
{
	  //*--------------------------
	  //*
	  //*--------------------------
      internal class abmNeuralLayerAbmData
	  {
		 /// <summary>
		 /// Width and height in pixels of the last training image; segments are checked against
		 /// these and autosegment boxes are scaled to them.
		 /// </summary>
		 internal int xw;
		 internal int yh;
		 internal int iC_representation;

		 //*-------------------------
		 //* segment vector
		 //*-------------------------
		 internal int x11;
		 /// <summary>
		 /// x00 and y00 are the segment start and x11 and y11 its width and height, in original
		 /// image pixels. All four at zero means no segment, and the whole image is used.
		 /// </summary>
		 internal int y11;
		 internal int x00;
		 internal int y00;

		 internal int iB_rotationType;
		 internal int iB_translationType;
		 internal int iB_scalingType;

		 //* external threshold
		 internal int iT_externalWeightCut;

		 //* segmentation
		 internal int iB_segmentSize;

		 //* image display
		 internal int iB_fileDisplayType;

		 internal int iB_autoSegment;
		 
		 internal int iB_neuralNetMode;

     internal int iB_Symmetry = 3;
      internal int iSymmetry = 3;

      internal int iT_sensitivity = 50;

      internal int iT_blurring = 5;

       internal int iT_internalWeightCut = 100;

       internal int iB_imageType = 1;

       internal int iB_doubleImageProcessing;

       private int iC_representation_old;

      //*-------------------------
      //* Old segment vector
      //*-------------------------
      internal int x11_old;
      internal int y11_old;
      internal int x00_old;
      internal int y00_old;

      internal int iB_Symmetry_old = 3;
      internal int iSymmetry_old = 3;

      internal int iB_rotationType_old;
       internal int iB_translationType_old;

      internal int iB_scalingType_old;

      internal int iT_sensitivity_old = 50;

      internal int iT_blurring_old = 5;

      internal int iT_internalWeightCut_old = 100;

      internal int iB_imageType_old = 1;

      //* external threshold

      internal int iT_externalWeightCut_old;

      //* segmentation

      internal int iB_segmentSize_old;

      //* image display

      internal int iB_fileDisplayType_old;

      internal int iB_autoSegment_old;

      internal int iB_neuralNetMode_old;

      internal int iB_doubleImageProcessing_old;
	  }
}
