using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public class ImageLibrary: I_ImageLibrary
	{
        /// <summary>
        /// A <see cref="System.Windows.Forms.RichTextBox">RichTextBox</see> which is used to display the result when one called the methods of <see cref="Peldador.TransApplet70.ImageLibrary70.ImageLibrary">ImageLibrary</see> object.
        /// </summary>
        internal RichTextBox display;
    
        /// <summary>
        /// A <see cref="Peldador.TransApplet70.Helper70.MessageWindow">MessageWindow</see> which is used to display the result when one called the methods of <see cref="Peldador.TransApplet70.ImageLibrary70.ImageLibrary">ImageLibrary</see> object.
        /// </summary>
		internal MessageWindow msg;
		private ImageLibraryLayer imgLibLayer;
		internal bool canPrint;

        /// <summary>
        /// For users on Windows Operation System, this constructor should be used. The input is a <see cref="System.Windows.Forms.RichTextBox">RichTextBox</see> on which the user will be informed about the status of library. 
        /// </summary>
		public ImageLibrary(RichTextBox display1)
		{
			display = display1;
			msg = new MessageWindow(display);
			imgLibLayer = new ImageLibraryLayer(msg);
            
        }

        /// <summary>
        /// For users NOT on Windows Operation System, this constructor should be used. Otherwise, it may not work on those systems.
        /// </summary>
		public ImageLibrary()
		{
			display = new RichTextBox();
			msg = new MessageWindow(display);
			imgLibLayer = new ImageLibraryLayer(msg);
                      
        }

        /// <summary>
        /// Set a  <see cref="System.Windows.Forms.RichTextBox">RichTextBox</see> for showing the status of the <see cref="Peldador.TransApplet70.ImageLibrary70.ImageLibrary">ImageLibrary</see>.
        /// </summary>
        /// <param name="display1">
        /// The output <see cref="System.Windows.Forms.RichTextBox">RichTextBox</see>.
        /// </param>
        public void setRichTextBox(RichTextBox display1)
		{
			display = null;
			System.GC.Collect();
			display = display1;
			imgLibLayer.setRichTextBox(display);
        }
        /// <summary>
        /// Return a string for library ID.
        /// </summary>
		public string getLibraryID()
		{
			if (canPrint) 
			{
				msg.appendText("getLibraryID ()");
			}
			return imgLibLayer.getLibraryID();
		}
        /// <summary>
        /// Set the library ID for the <see cref="Peldador.TransApplet70.ImageLibrary70.ImageLibrary">ImageLibrary</see> object. This new library ID will be recorded whenever you export your library.
        /// </summary>
        /// <param name="x">
        /// The input library ID
        /// </param>
        public bool setLibraryID( string x)
		{
			if (canPrint) 
			{
					msg.appendText("setLibraryID (string x)");
			}
			return imgLibLayer.setLibraryID(x);
		}
		/// <summary>
		/// Open the file of the library. Users will be asked to select the file of the library in this method.
		/// </summary>
		public bool load()
		{
			if (canPrint) 
			{
				msg.appendText("load ()");
			}
			return imgLibLayer.load();
		}
        /// <summary>
        /// Load the library from an existing library file.
        /// </summary>
        /// <param name="fileName">
        /// The file name of the library.
        /// </param>
		public bool load( string fileName )
		{
			if (canPrint) 
			{
				msg.appendText("load ( string fileName)");
			}
			return imgLibLayer.load(fileName);
		}
        /// <summary>
        /// Load the library from an existing library file.
        /// </summary>
        /// <param name="fileName">
        /// The library file name.
        /// </param>
        public bool loadLibrary(string fileName)
        {
            return load(fileName);
        }
        /// <summary>
        /// Load a library step by step. First, the library is divided in two parts. The first part is saved in one file, and the second part is saved in another. One can use this method to open the library, step by step.
        /// </summary>
        /// <param name="fileName1">
        /// The file for the first part of the library.
        /// </param>
        /// <param name="fileName2">
        /// The file for the second part of the library.
        /// </param>
        public bool load( string fileName1, string fileName2)
		{
			if (canPrint) 
			{
              msg.appendText("load ( string fileName1,  string fileName2)");
			}
			return imgLibLayer.loadLibrary(fileName1, fileName2);
		}
        /// <summary>
        /// Add signatures from another library to the current library.
        /// </summary>
        /// <param name="fileName">
        /// The library file name.
        /// </param>
        public bool addLibrary(string fileName )
		{
		  if (canPrint) 
			{
				msg.appendText("addSingle ( string fileName)");
			}
			return imgLibLayer.addLibrary(fileName);
        }
        /// <summary>
        /// Load all libraries in a <see cref="String">String</see> array. Add the signatures of 2nd to last libraries to the 1st library.
        /// </summary>
        /// <param name="fileList">
        /// Persumbly, there are at least two members in fileList.
        /// </param>
		public bool loadLibraryList( string[] fileList)
		{
			if (canPrint) 
			{
				msg.appendText("aaddMultiple ( string [] fileList)");
			}
			return imgLibLayer.loadLibraryList(fileList);
		}
		/// <summary>
		/// Print the content of the library on the screen.
		/// </summary>
		public bool print()
		{
			return imgLibLayer.printLibrary12();
        }
        /// <summary>
        /// Do not show the scanning line. It is faster
        /// </summary>
        public bool quickPrint()
        {
            return imgLibLayer.quickPrint();
        }
		/// <summary>
		/// Print the content of the library on the screen, step by step. It is similar to load method, only for the printing purpose.
		/// </summary>
		public bool print(int step)
		{
			return imgLibLayer.printing(step);
		}
		/// <summary>
		/// Alias of print ( ), for backward compatibility.
		/// </summary>
		public bool printLibrary12 ()   
		{
			return print();
		}
		/// <summary>
		/// Clear the RAM so that you can load a new library.
		/// </summary>
		public bool clear()
		{
			if (canPrint) 
			{
				msg.appendText("clear()");
			}
			return imgLibLayer.clear();
		}
		/// <summary>
		/// Export the current library in a library file.
		/// </summary>
		public bool backup()
		{
			if (canPrint) 
			{
				msg.appendText("backup ()");
			}
			return imgLibLayer.backup();
		}
        /// <summary>
        /// Export the current library in a specific library file.
        /// </summary>
        /// <param name="fileName">
        /// The library file.
        /// </param>
		public bool backup( string fileName )
		{
			if (canPrint) 
			{
				msg.appendText("backup (string fileName)");
			}
			return imgLibLayer.backup(fileName);
		}
        /// <summary>
        /// Add an entry to the current library.
        /// </summary>
        /// <param name="sig">
        /// An image signature.
        /// </param>
		public bool addSignature(ImageSignature sig)
		{
			if (canPrint) 
			{
				msg.appendText("addSignature (I_ImageSignature sig)");
			}
			return imgLibLayer.addSignature(sig);
		}
        /// <summary>
        /// Delete an entry from the current library.
        /// </summary>
        /// <param name="sig">
        /// An image signature.
        /// </param>
		public bool deleteSignature( ImageSignature sig)
		{
			if (canPrint) 
			{
				msg.appendText("deleteSignature (Peldador.TransApplet70.ImageSignature70.ImageSignature sig)");
			}
			return imgLibLayer.deleteSignature(sig);
		}
        /// <summary>
        /// Delete an entry from the current library.
        /// </summary>
        /// <param name="ID">
        /// ID of the entry
        /// </param>
		public bool deleteSignature( string ID)
		{
			if (canPrint) 
			{
				msg.appendText("deleteSignature (string ID)");
			}
			return imgLibLayer.deleteSignature(ID);
		}
        /// <summary>
        /// Replace a signature.
        /// </summary>
        /// <param name="sig">
        /// An image signature.
        /// </param>
		public bool replaceSignature( ImageSignature sig)
		{
			if (canPrint) 
			{
				msg.appendText("replaceSignature (Peldador.TransApplet70.ImageSignature70.ImageSignature sig)");
			}   
			return imgLibLayer.replaceSignature(sig);
		}
        /// <summary>
        /// Create a new libarray from two other library files, and export the new library to a library file.
        /// </summary>
        /// <param name="libFile1">
        /// The first library file.
        /// </param>
        /// <param name="libFile2">
        /// The second library file.
        /// </param>
        /// <param name="outputLib">
        /// The output library file.
        /// </param>
		public bool mergeLibrary(string libFile1, string libFile2, string outputLib)
		{
			if (canPrint) 
			{
				msg.appendText("mergeLibrary (string libFile1, string libFile2, string outputLib)");
			}
			return imgLibLayer.mergeLibrary(libFile1, libFile2, outputLib);	
		}

		/// <summary>
		/// Return the maximum number of images the primary library can have. If the number is reached, the primary library cannot accept new image anymore.
		/// </summary>
		public int getPrimaryLibraryLimit()
		{
			return imgLibLayer.getPrimaryLibraryLimit();
		}
		/// <summary>
		/// Return the maximum number of images the secondary library can have. If number is reached, the secondary library cannot accept new image anymore.
		/// </summary>
		public int getSecondaryLibraryLimit()
		{
			return imgLibLayer.getSecondaryLibraryLimit();
		}
		/// <summary>
		/// FOR EXPERT ONLY! Get the primary library.
		/// </summary>
		public abmBioLayerBioTemplateArray get1() 
		{
			return imgLibLayer.get1();
		}
		/// <summary>
		/// FOR EXPERT ONLY! Get the secondary library.
		/// </summary>
		public abmBioLayerBioTemplateArray2 get2()
		{
			return imgLibLayer.get2();
		}
        /// <summary>
        /// Description of the library.
        /// </summary>
		public string toString()
		{
			return imgLibLayer.toString();
		}
        /// <summary>
        /// FOR EXPERT ONLY! Get the <see cref="Peldador.TransApplet70.ImageLibrary70.SignatureList">SignatureList</see>  for the library.
        /// </summary>
		public SignatureList getList()
		{
			return imgLibLayer.getList();
		}
        /// <summary>
        /// Check to see whether the library is loaded in RAM or not. It will return true if the library has been loaded into RAM, false otherwise.
        /// </summary>
		public bool isLoaded()
		{
			return !(imgLibLayer.getList() == null);
		}
        /// <summary>
        /// Return <see cref="RichTextBox">RichTextBox</see> ussed to display the information about <see cref="Peldador.TransApplet70.ImageLibrary70.ImageLibrary">ImageLibrary</see> object.
        /// </summary>
		public RichTextBox getRichTextBox()
		{
			return display;
		}
        /// <summary>
        /// Set a variable to true is the object is on a Windows client; otherwise, set it to false.
        /// </summary>
		public void setIsWindowsVersion( bool x )
		{
			msg.IsWindowsVersion = x; 
		}
        /// <summary>
        /// Return true is the object is on a Windows client; otherwise, return false.
        /// </summary>
		public bool getIsWindowsVersion()
		{
			return msg.IsWindowsVersion;
		}
        /// <summary>
        /// If the object is on a Windows client, this property is true; otherwise, it is false.
        /// </summary>
		public bool IsWindowsVersion
		{
			get { return msg.IsWindowsVersion; }
			set { msg.IsWindowsVersion = value; }
		}
	}
}
