/*
 * Holds one match-list line as M strings. get returns "-1" for an index outside 0..M-1, and set
 * ignores such an index. set(record) copies each field into this record's own array.
 */
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.Utility70
{
	internal class abmBioLayerBioMatchRecord
	{
		public string[] t;
		int M;

		public abmBioLayerBioMatchRecord(int m)
		{
			M=m;
			t=new string[M];
		}

		public string get(int i)
		{
			if (i>=0 && i<M)
				return t[i];
	
			return "-1";
		}

		internal int getM()
		{
			return M;
		}

		internal string[] getData()
		{
			return t;
		}

		internal void set(string x,int i)
		{
			if (i>=0 && i<M)
			{
				t[i]=x;
			}
		}

		internal void set(abmBioLayerBioMatchRecord x)
		{
			for (int ii=0;ii<M;ii++)
				t[ii]=x.get(ii);
		}
	}
}
