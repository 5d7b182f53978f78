/*
 * Interface for training matching bounds from two files, scaling them, checking them and reading
 * them back.
 */
namespace Peldador.TransApplet70.MatchingEngineTrainingBF70 { 
	public interface I_MatchingEngineTrainingBF70 {
		bool train(string templateFile, string matchFile);
		int check();
		bool setScale();
		abmBioLayerBioDataSW getAbmbilsw();
		abmBioLayerBioDataSW getAbmbilsw_Scaled();
	}
}
