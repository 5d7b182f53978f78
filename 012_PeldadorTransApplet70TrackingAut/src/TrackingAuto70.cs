/*
 * The TrackingAuto70 facade holds an image-processing object, a reduction filter, an output store
 * and a message window, and passes its file list and run call on to a TrackingAutoLayer that it
 * builds in its constructor. A run first clears the output store. It then opens each listed image
 * as a Bitmap and hands it to a Counting70 built from the facade's processing objects. For each
 * image with at least one counted object, it appends the first object's centre, area and
 * perimeter, plus the image size, to the output store. Progress and errors go to the message
 * window, and the list must be set before run is called.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.OutputTracking70;
using Peldador.TransApplet70.Counting70;

namespace Peldador.TransApplet70.TrackingAuto70
{
	/// <summary>
	///Applet that counts objects in a list of images and records the tracking data.
	///
	///</summary>
	public class TrackingAuto70
	{
		
		internal ImageProcessing70.ImageProcessing70 ip70;
		internal ReductionFilter70.ReductionFilter70 rd70;
		internal OutputTracking70.OutputTracking70 ott70;
		
		internal TrackingAutoLayer tal;
		internal Helper70.MessageWindow msg;

		/// <summary>
		///Constructor to use TrackingAuto70.
		///
		///</summary>
		public TrackingAuto70 (ImageProcessing70.ImageProcessing70 ip70a, ReductionFilter70.ReductionFilter70 rd70a, OutputTracking70.OutputTracking70 ott70a, System.Windows.Forms.RichTextBox richTextBox1a)
		{
			this.ip70=ip70a;
			this.rd70=rd70a;
			this.ott70=ott70a;
			this.msg = new Peldador.TransApplet70.Helper70.MessageWindow(richTextBox1a);
			// The layer must be created after msg and the processing fields are assigned, because
			// its constructor reads a.msg.display3, a.ip70 and a.rd70 to build the counter.
			this.tal = new TrackingAutoLayer(this);
		}

		///<summary>
		///Set the list of image files to process.
		///
		///</summary>
		public void setList(string[] filelista)
		{
			this.tal.setList(filelista);
		}

		///<summary>
		///Get the list of image files to process.
		///
		///</summary>
		public string[] getList()
		{
			return this.tal.getList();
		}

		///<summary>
		///Start tracking
		///
		///</summary>
		public bool run()
		{
			return this.tal.run();
		}

		/// <summary>
		/// Returns the same output store given to the constructor, which run clears and then fills.
		/// </summary>
		public OutputTracking70.OutputTracking70 getData()
		{
			return ott70;
		}

		internal void appendText(string s)
		{
			msg.appendText(s);
		}

		internal void setText(string s)
		{
			msg.setText(s);
		}
	}

	internal class TrackingAutoLayerData
	{
		internal string[] filelist=null;
		
		internal void setList(string[] filelista)
		{
			this.filelist=filelista;
		}

		internal string[] getList()
		{
			return this.filelist;
		}
	}

	internal class TrackingAutoLayer : TrackingAutoLayerData
	{
		private TrackingAuto70 a;
		private Peldador.TransApplet70.Counting70.Counting70 ct70;

		/// <summary>
		/// Both flags start true: canPrint gates the header line in searchBioFilter and paging
		/// gates the periodic clearing in searchPaging.
		/// </summary>
		bool canPrint = true;
		bool paging = true;
		
		public TrackingAutoLayer (TrackingAuto70 a1) 
		{
			this.a=a1;
			ct70 = new Peldador.TransApplet70.Counting70.Counting70(a.msg.display3, a.ip70, a.rd70);

		}
		
		private bool counting (System.Drawing.Bitmap localImage, string localDir, string localFileName) 
		{
			// If setInput rejects the image, nothing is recorded for it and false is returned,
			// while the caller's loop goes on to the next file.
			bool status1 = ct70.setInput(localImage);
			if (!status1) return false;

			countingResults5(ct70, localDir, localFileName);
			return true;
		}

		private bool countingResults5(Peldador.TransApplet70.Counting70.Counting70 ct70,string localDir,string localFileName)
		{
			int count = ct70.getCount();
			// An image with no counted objects adds no row to the output store, so rows match only
			// the images that had objects.
			if (count == 0) return false;
			int[] area = ct70.getArea() ;
			int[] x = ct70.getX() ;
			int[] y = ct70.getY() ;
			int[] perimeter = ct70.getPerimeter() ;
			// Only the object at index 0 is recorded, and numToPrint caps the printed loop at that
			// one entry.
			int numToPrint = 1;
			a.ott70.addWNormalized("" + ct70.getNormalizedW());
			a.ott70.addHNormalized("" + ct70.getNormalizedH());
			a.ott70.addPath(localDir);
			a.ott70.addName(localFileName);
			a.ott70.addWeight(""+0);
			a.ott70.addCenter_x("" + x[0]);
			a.ott70.addCenter_y("" + y[0]);
			a.ott70.addArea("" + area[0]);
			a.ott70.addLength("" + perimeter[0]);
			// The file is reopened from its split directory and name to read its pixel size, then
			// disposed at once.
			System.Drawing.Bitmap fulltempimage=new System.Drawing.Bitmap(System.IO.Path.Combine(localDir, localFileName));
			a.ott70.addWidth("" + fulltempimage.Width);
			a.ott70.addHeight("" + fulltempimage.Height);
			fulltempimage.Dispose();
			
			for(int i=0;i<count&&i<numToPrint;i++)
			{
				a.appendText(""+x[i]+"(x)\t"+y[i]+"(y)\t"+area[i]+"(area)\t"+perimeter[i]+"(perimeter)\n");
			}
			return true;
		}
		
		///<summary>
		///Search all images in the list
		///
		///</summary>
		public bool searchBioFilter(string[] localList)
		{
			if(canPrint)a.appendText("abmTest: searchDir, ReductionFilter \n");
			if(localList==null)
			{
				a.appendText("Please enter a valid image list! \n");
				return false;
			}
			string tempFile="";
			string tempDir="";
			string tempFileName="";
			a.setText("");
			int tempNum=((string[])localList).Length;
			bool status1=true;

			for(int tempi=0;tempi<tempNum;tempi++)
			{
				status1=true;
				searchPaging(tempi);
				a.appendText(""+tempi+". ");
				tempFile=localList[tempi];
				tempDir=getDirectory(localList[tempi]);
				tempFileName=getFileName(localList[tempi]);
				a.appendText(tempFile+"\n");

				System.Drawing.Bitmap tempImage=null;
				try
				{
					tempImage = new System.Drawing.Bitmap(tempFile);
				}
				catch(Exception e)
				{
					a.appendText("Image error: "+tempFile+"\n"+e.ToString()+"\n");
					status1=false;
					System.Windows.Forms.MessageBox.Show(
						"You have deleted images from the search dir or file!\n"+
						" Please re-select the search dir or file and scan again!\n",
						"Scan Error");

				}
				// A load failure shows a dialog and ends the loop, so later files are not
				// processed, yet the method still returns true.
				if(!status1) break;

				status1=this.counting(tempImage,tempDir,tempFileName);
				// Disposing here releases each file's bitmap before the next image is opened.
				tempImage.Dispose();
			}
			
			return true;
		}
		
		///<summary>
		///Clears the message window every ten images while searching.
		///</summary>
		public void searchPaging(int tempi)
		{
			// With tempi%10==9 the window is reset at indices 9, 19, 29 and so on, before that
			// image's line is written, so at most ten entries show at once.
			if(this.paging==true)
				if(tempi%10==9)a.setText("Search ...\n");
		}

		///<summary>
		///Get directory to contain the file with parameter local file.
		///</summary>
		private string getDirectory(string s)
		{
			// A missing path gives an empty string; otherwise the directory comes back with a
			// trailing separator, for example "C:\img\a.png" gives "C:\img\".
			if(!System.IO.File.Exists(s))return "";
			System.IO.FileInfo file=new System.IO.FileInfo(s);
			return file.DirectoryName+System.IO.Path.DirectorySeparatorChar;
		}

		///<summary>
		///Get local file name without directory
		///</summary>
		private string getFileName(string s)
		{
			if(!System.IO.File.Exists(s))return "";
			System.IO.FileInfo file=new System.IO.FileInfo(s);
			return file.Name;
		}

		///<summary>
		///Clear data where the data are stores
		///</summary>
		public bool clear()
		{
			
			return a.ott70.clear();
		}
		
		///<summary>
		///Search images 
		///</summary>
		public bool run()
		{
			// Clearing first makes each run replace earlier results instead of adding to them.
			this.clear();
			bool status1=this.searchBioFilter(filelist);
			
			// run returns false only when searchBioFilter does, which happens for a null list.
			if(!status1)return false;
			return true;
		}
		
		internal void appendText(string s)
		{
			a.appendText(s);
		}

		internal void setText(string s)
		{
			a.setText(s);
		}
	}
}
