/*
 * Declares operations to set a MatchingEngineTrainingBF70, train from a template file and a match
 * file, report trained state, and return two abmBioLayerNeuralGapArray values.
 */
using Peldador.TransApplet70.MatchingEngineTrainingBF70;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	public interface I_MatchingEnginerTraining
	{
		bool setBFTrain(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bf63_1);
		
		bool train(string templateFile, string matchFile);
		
		bool isTrained();
		
		int check();
		
		abmBioLayerNeuralGapArray getAbmtga();
		abmBioLayerNeuralGapArray getAbmtga1();

	}
}
