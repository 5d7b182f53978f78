namespace Peldador.PolyApplet70
{
	/// <summary>
	/// Summary description for NNUnsupervisedFilterLayerLow.
	/// </summary>
	public class NNUnsupervisedFilterLayerLow : NNUnsupervisedFilterLayerData
	{
		public  NNUnsupervisedFilterLayerLow(NNUnsupervisedFilter owner1) : base(owner1)
		{
		}
	}
}
