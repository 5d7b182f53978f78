/*
 * A growable store of signatures, each holding m integers. The constructor allocates at least five
 * slots and fills every slot with an empty template. add copies into the next slot through set and
 * doubles the capacity when the store is full. currentPosition counts the stored entries and
 * bounds getSignature.
 */
namespace Peldador.TransApplet70.ImageLibrary70
{
	public class abmBioLayerBioTemplateArray2
	{ // define as class perviously appeared elementns
		public abmBioLayerBioTemplate[] ta;
		private int N;
		private int M; // number of int in one signature
		private int currentPosition;

		public abmBioLayerBioTemplateArray2(int n, int m)
		{  
			N = n;
			// A capacity below 5 is raised to 5, so n = 0 still gives five slots.
			if (N < 5) N = 5;  // NOTICE
			ta = null;
			ta = new abmBioLayerBioTemplate[N];
			M = m;
			for (int i = 0; i < N; i++)
			{
				ta[i] = null;
				ta[i] = new abmBioLayerBioTemplate(m);
			}
		}
		public abmBioLayerBioTemplate getSignature(int i)
		{
			if (i >= 0 && i < currentPosition)
				return ta[i];
			else
				return null;
		}
		public int getNumberOfElement()
		{
			return currentPosition;
		}

		internal int getLimit()
		{
			return N;
		}
		private bool endOfList()
		{
			// True when every slot is used, for example N = 5 with currentPosition = 5.
			return (currentPosition > N - 1);
		}
		private bool doubleSize()
		{
			try
			{
				abmBioLayerBioTemplate[] tempA = ta;
				N = N * 2;
				ta = null;
				ta = new abmBioLayerBioTemplate[N];
				for (int i = 0; i < currentPosition; i++)
				{
					ta[i] = tempA[i];
				}
				// Slots after the copied entries get new empty templates because add calls set on
				// an existing slot. Growing from 5 to 10 keeps 5 entries and creates 5 new ones.
				for (int i = currentPosition; i < N; i++)
				{
					ta[i] = new abmBioLayerBioTemplate(M);
				}
				tempA = null;
			}
			catch
			{
				return false;
			}
			return true;
		}

		internal bool add(abmBioLayerBioTemplate x)
		{
			try
			{
				if (N == 0) return false;
				bool b = true;
				if (endOfList())
				{
					b = doubleSize();
				}
				if (b == false) return false;
				b = ta[currentPosition].set(x);
				if (b == false) return false;
				currentPosition++;
			}  
			catch
			{
				return false;
			}
			return true;
		}

		internal void setElement(abmBioLayerBioTemplate x, int i)
		{
			// The index is checked against the capacity N, not against the stored count.
			if (i >= 0 && i <N)
			{
				ta[i].set(x);
			}
		}
		internal void clearRAM()
		{
			// With N at 0, add returns false and setElement does nothing.
			N = 0; // make sure that the following procedures cannot change anything!
			ta = null; 
		}
	}
}
