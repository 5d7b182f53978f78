using System;
using System.Text;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// Prints a signature library (library file format 2007) on the screen,
	/// one line per signature: i> f0 ... f(M-1) dir file ID X Y W H
	/// </summary>
	public class ImageLibraryPrint
	{
		protected MessageWindow msg;
		private abmBioLayerBioTemplate x;
		private StringBuilder sb;

		public ImageLibraryPrint( MessageWindow msg1 )
		{
			msg = msg1;
		}

		private void printRecord(int M_RowSize)
		{
			for( int j = 0; j < M_RowSize; j++ )
			{
				sb.Append(" " + x.get(j));
			}
			sb.Append(" " + x.getDir());
			sb.Append(" " + x.getFileName());
			sb.Append(" " + x.getID());
			sb.Append(" " + x.getImageX());
			sb.Append(" " + x.getImageY());
			sb.Append(" " + x.getImageW());
			sb.Append(" " + x.getImageH());
			sb.Append("\n");
		}

		// print the whole library at once
		public bool printLibrary12( SignatureList y )
		{
			return printing(y, 0);
		}

		// print the library step by step:
		// step > 0: the screen is updated after every step signatures
		// step <= 0: the screen is updated once, at the end
		public bool printing( SignatureList y, int step )
		{
			if (y == null)
			{
				appendText("Library is not loaded!\n");
				return false;
			}
			if (y.getN() == 0) 
			{
				appendText("No data!\n");
				return false;
			}
			appendText("----- lib -----\n");
			sb = new StringBuilder();
			int i = 0;
			try
			{
				y.Reset();
				while (!y.EndOfList())
				{
					x = y.CurrentItem();
					sb.Append("" + i + ">" );
					printRecord(y.getM());
					i++;
					if (step > 0 && i % step == 0)
					{
						appendText(sb.ToString());
						sb = new StringBuilder();
					}
					y.Advance();
				}
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
			appendText(sb.ToString());
			appendText("Number of Records: " + y.getNUsed() + "\n");
			return true;
		}

		internal void appendText(String s)
		{
			msg.appendText(s);
		}
	}
}
