/*
 * Holds one neural-layer configuration as plain integer fields that other code reads and writes
 * directly. Most settings come in pairs, with a twin ending in _old, and each pair starts at the
 * same default.
 */
using Peldador.TransApplet70.UnsupervisedFilter70;


namespace Peldador.TransApplet70.Batch70
{
	internal class abmNeuralLayerAbmData
	{
		private int TRAINED = 1;
		private int BYPASS = 2;
		/// <summary>
		/// Width and height default to 300 and, unlike most settings, have no _old twin.
		/// </summary>
		internal int xw = 300;
		internal int yh = 300;
		internal int iB_Symmetry = 3;
		internal int iSymmetry = 3;
		internal int iC_representation;
		internal int iT_sensitivity = 50;
		internal int iT_blurring = 5;
		internal int iT_internalWeightCut = 100;
		internal int x11,y11,x00,y00;
		internal int iB_rotationType;
		internal int iB_translationType;
		internal int iB_scalingType;
		internal int iT_externalWeightCut;
		internal int iB_imageType = 1;
		internal int iB_neuralNetMode = 2;
		internal int iB_segmentSize;
		internal int iB_fileDisplayType;
		internal int iB_autoSegment;
		internal int iB_Symmetry_old = 3;
		internal int iSymmetry_old = 3;
		private int iC_representation_old;
		internal int iT_sensitivity_old = 50;
		internal int iT_blurring_old = 5;
		internal int iT_internalWeightCut_old = 100;
		internal int x11_old,y11_old,x00_old,y00_old;
		internal int iB_rotationType_old;
		internal int iB_translationType_old;
		internal int iB_scalingType_old;
		internal int iT_externalWeightCut_old;
		internal int iB_imageType_old = 1;
		internal int iB_neuralNetMode_old = 2;
		internal int iB_segmentSize_old;
		internal int iB_fileDisplayType_old;
		internal int iB_autoSegment_old;
		internal int iB_doubleImageProcessing;
		internal int iB_doubleImageProcessing_old;

		public abmNeuralLayerAbmData()
		{
			// BYPASS is 2, the same as the field initializers, so both mode fields start at 2;
			// TRAINED (1) is the other named mode.
			iB_neuralNetMode = BYPASS;
			iB_neuralNetMode_old = BYPASS;
		}
	}
}
