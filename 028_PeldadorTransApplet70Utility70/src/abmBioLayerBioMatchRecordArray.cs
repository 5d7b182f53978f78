/*
 * Preallocates N records of m fields each. set copies a record's fields into the existing slot
 * instead of storing the reference, so one scratch record can be refilled for each line; get
 * returns null outside 0..N-1.
 */
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.Utility70
{
	internal class abmBioLayerBioMatchRecordArray
	{
		public abmBioLayerBioMatchRecord[] ta;
		int N;

		public abmBioLayerBioMatchRecordArray(int n,int m)
		{
			N=n;
			ta=new abmBioLayerBioMatchRecord[N];
			for (int i=0;i<N;i++)
				ta[i]=new abmBioLayerBioMatchRecord(m);
		}

		internal abmBioLayerBioMatchRecord get(int i)
		{
			if (i>=0 && i<N)
			{
				return ta[i];
			}

			return null;
		}

		internal int getN()
		{
			return N;
		}

		internal void set(abmBioLayerBioMatchRecord x,int i)
		{
			if (i>=0 && i<N)
			{
				ta[i].set(x);
			}
		}
	}
}
