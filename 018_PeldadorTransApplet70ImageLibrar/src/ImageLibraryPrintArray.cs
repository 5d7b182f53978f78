/*
 * Formats the records of the primary and secondary signature arrays as text and appends that text
 * to the MessageWindow display. printRecord builds each record into the shared StringBuilder as
 * one line: an index prefix, the M integers, then the directory, file name, ID and image X, Y, W
 * and H. The text is appended only after the whole array is formatted, so an exception shows only
 * the exception text and no partial output. Requests that pass a SignatureList are handed to
 * ImageLibraryPrint instead.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using System.Text;
namespace Peldador.TransApplet70.ImageLibrary70
{
	internal class ImageLibraryPrintArray
	{
		protected MessageWindow msg;
		
		private abmBioLayerBioTemplate x;
		private StringBuilder sb;
		private ImageLibraryPrint p2007;

		public ImageLibraryPrintArray( MessageWindow msg1 )
		{
			msg = msg1;
			p2007 = new ImageLibraryPrint(msg);
		}
		public RichTextBox getRichTextBox()
		{
			return msg.display3;
		}
		/// <summary>
		/// Reads the record held in the field x, so the caller must set x first. With M = 2 a line
		/// looks like "3&gt; 12 40 dir file id 0 0 10 10".
		/// </summary>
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

		internal bool printArray( int N, int M, abmBioLayerBioTemplateArray y)
		{
			if (N == 0) 
			{
				appendText("No data!\n");
				return false;
			}
			sb = new StringBuilder();
			try
			{  
				for(int i = 0; i < N; i++ )
				{
					x = y.get(i) ;
					sb.Append(""+ i + ">" );
					printRecord(M);
				}
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
			appendText(sb.ToString());
			return true;
		}

		private bool printArray2( int N, int M, abmBioLayerBioTemplateArray2 y2)
		{
			if (N == 0) 
			{
				appendText("No data!\n");
				return false;
			}
			sb = new StringBuilder();
			try
			{  
				int L = y2.getNumberOfElement();
				// The loop bound is the array's own element count, not N; here N only guards the
				// empty case.
				for(int		i = 0; i < L; i++ )
				{
					x = y2.getSignature(i) ;
					sb.Append("" + i + ">" );
					printRecord(M);
				}
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
			appendText(sb.ToString());
			return true;
		}

		internal bool printLibrary1( int N, int M, abmBioLayerBioTemplateArray y)
		{
			return printArray(N, M, y);
		}
		internal bool printLibrary2( int N, int M, abmBioLayerBioTemplateArray2 y2)
		{
			return printArray2(N, M, y2);
		}
		/// <summary>
		/// The primary array is printed before the secondary one, and a failure in the primary
		/// skips the secondary.
		/// </summary>
		internal bool printLibrary12( int N, int M, abmBioLayerBioTemplateArray y, abmBioLayerBioTemplateArray2 y2)
		{
			if (N == 0) 
			{
				appendText("No data!\n");
				return false;
			}
			
			appendText("----- primary lib -----\n");
			bool x1 = printArray(N, M, y);
			if (x1 == false) return false;

			appendText("----- secondary lib -----\n");
			x1 = printArray2(N, M, y2);
			if (x1 == false) return false;
			return true;
		}

		internal bool printLibrary12( SignatureList sL)
		{
			return p2007.printLibrary12(sL);
		}

		internal bool printing(SignatureList sL, int step)
		{
			return p2007.printing(sL, step);
		}
		internal void appendText(String s)
		{
			msg.appendText(s);
		}

		internal void setText(string s)
		{
			msg.setText(s);
		}

	}
}
