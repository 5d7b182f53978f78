/*
 * Fixed-size array of N templates, each created up front with m features. get returns null and set
 * does nothing for an index outside 0..N-1. set copies x into the existing slot instead of storing
 * x itself. get and set need ta, so they must not be called after clearRAM.
 */
namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// abmBioLayerBioTemplateArray.
	/// built on Analysis70.abmBioLayerBioTemplateArray
	/// </summary>
	public class abmBioLayerBioTemplateArray
	{
		public abmBioLayerBioTemplate [] ta;
		private int N;

		public abmBioLayerBioTemplateArray (int n, int m)
		{
			N = n;
			ta = new abmBioLayerBioTemplate[N];
			for (int j=0; j<N;j++)
			 ta[j]=new abmBioLayerBioTemplate(m);
		}
		public abmBioLayerBioTemplate get(int i)
		{
			if (i < 0 || i > N-1) { return null; }
			return ta[i];
		}
		internal int getN()
		{
			return N;
		}
		internal void set (abmBioLayerBioTemplate x, int i)
		{
			if (i < 0 || i > N-1) { return; }
			ta[i].set(x);
		}
		internal void clearRAM()
		{
			ta = null;
		}
	
	}// abmBioLayerBioTemplateArray
}
