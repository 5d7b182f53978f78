/*
 * Adds no members of its own; it derives from the layer data class and passes the owning
 * NeuralFilter to that constructor.
 */
using Peldador.TransApplet70.Results_1N;

using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngineTraining70;


namespace Peldador.TransApplet70.NeuralFilter70
{
	internal class NeuralFilterLayerLow : NeuralFilterLayerData
	{
		public NeuralFilterLayerLow(NeuralFilter a1) : base(a1){}
	}
}
