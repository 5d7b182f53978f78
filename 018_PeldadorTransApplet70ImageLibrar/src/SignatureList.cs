using System;
using System.Text;
namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// The signature library in memory (library file format 2007):
	/// a list of abmBioLayerBioTemplate kept in pages, with a cursor.
	/// A deleted signature stays in the list with its first value set to -100000;
	/// only the signatures with a first value > 0 are in use and go to the library file.
	/// built on PolyApplet70.abmList
	/// <code>
	///	Reset(), EndOfList(), CurrentItem(), Advance()
	///	InsertAfter(template): append a copy of the template
	///	delete(ID), Clear()
	///	getN(), getNUsed(), getM()
	///	page_num(), toPageString(page)
	/// </code>
	/// </summary>
	public class SignatureList
	{
		private const int Max_frame = 10000 ;
		private const int limit = 1000 ;      // signatures in one page
		private abmBioLayerBioTemplate[][] data;
		private long currPos, lastPos;
		private int pages;
		private int M;                        // number of int in one signature

		public SignatureList(int m)
		{
			M = m;
			Clear();
		}
		public int getM() { return M; }

		// number of signatures in the list
		public long getN() { return lastPos + 1; }

		// number of signatures in use (not deleted)
		public long getNUsed()
		{
			long n = 0;
			for (long i = 0; i <= lastPos; i++)
				if (get(i).get(0) > 0) n++;
			return n;
		}

		public bool Clear()
		{
			data = new abmBioLayerBioTemplate[ Max_frame ][] ;
			lastPos = currPos = pages = -1 ;
			return true;
		}
		public void Reset() { currPos = 0 ; }
		public bool EndOfList() { return currPos > lastPos ; }
		public void Advance() { currPos ++ ; }
		public abmBioLayerBioTemplate CurrentItem()
		{
			if (currPos < 0 || currPos > lastPos) return null;
			return get(currPos);
		}
		private abmBioLayerBioTemplate get(long i)
		{
			return data[ (int)(i / limit) ][ (int)(i % limit) ];
		}

		// append a copy of x at the end of the list
		public bool InsertAfter(abmBioLayerBioTemplate x)
		{
			abmBioLayerBioTemplate x1 = new abmBioLayerBioTemplate(M);
			if (!x1.set(x)) return false;
			long pos = lastPos + 1;
			int frame = (int)(pos / limit);
			int offset = (int)(pos % limit);
			if (offset == 0)
			{
				data[ frame ] = new abmBioLayerBioTemplate[ limit ] ;
				pages ++ ;
			}
			data[ frame ][ offset ] = x1;
			lastPos = currPos = pos;
			return true;
		}

		// delete all the signatures with the ID: set the first value to -100000
		// true if a signature in use is deleted
		public bool delete(string ID)
		{
			bool retc = false;
			for (long i = 0; i <= lastPos; i++)
			{
				abmBioLayerBioTemplate xx = get(i);
				if (ID == xx.getID())
				{
					if (xx.get(0) > 0) retc = true;
					xx.set(-100000, 0);
				}
			}
			return retc;
		}

		// number of pages
		public int page_num() { return pages + 1 ; }

		// the signatures in use of page j, one library file line each
		public string toPageString(int j)
		{
			StringBuilder sb = new StringBuilder();
			long first = (long)j * limit;
			for (long i = first; i < first + limit && i <= lastPos; i++)
			{
				abmBioLayerBioTemplate x = get(i);
				if (x.get(0) > 0)
					sb.Append(x.toString() + Environment.NewLine);
			}
			return sb.ToString();
		}
	}
}
