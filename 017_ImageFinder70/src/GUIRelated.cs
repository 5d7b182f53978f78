/*
 * Connects the form's controls to a shared script object so a user can load a key image, run it
 * through a preprocessing filter and then a processing filter, pick an input source, and step
 * through source items or match results. A mode number from 0 to 7 picks the source.
 * Button_SearachSource sends each mode to its own loader, which fills parallel string arrays from
 * script.input, wraps them in list objects and shows the first item. The First, Next and Previous
 * buttons move all lists together, so the shared "the…" fields always describe one current record.
 * Mode 6 instead steps through video frames by index, and mode 7 toggles a live view. Play only
 * flips timer1 and the button label.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;



namespace ImageFinder70
{
    public class GUIRelated
    {
        ///////////////////////////////////////////////////////////////////
        Form1 f;
	    /// <summary>
	    /// Copied once from f.mainMenuToAPI.script in the constructor. Every filter, input-source
	    /// and video call below goes through this reference, so mainMenuToAPI must have its script
	    /// ready before GUIRelated is built.
	    /// </summary>
	    internal Peldador.TransApplet70.EntryPoint70.EntryPoint70 script;
	    /// /////////////////////////////////////////////////////
	    
	    internal Bitmap bTrain = null;
		/// <summary>
		/// The current source or result image, shown in pictureBox2. Every source and result
		/// navigation method reloads it.
		/// </summary>
		internal Bitmap bSearch = null;
		/// <summary>
		/// Play state for sources and video. It is always flipped together with button5's text and
		/// timer1.Enabled, so the three stay in step only if they are changed as a group.
		/// </summary>
		internal bool isPlaying = false;
				
		/// <summary>
		/// Labels indexed by iMode. The array length, 8, is the modulus Button_Mode cycles through,
		/// so the order must match the numbers used in Button_SearachSource and in the navigation
		/// checks (6 is video file, 7 is live).
		/// </summary>
		string[] strMode = {"Dir", "File", "Sub Dir", "F Segment", "Database", "D Segment", "Video File", "LiveVideo"};
		/// <summary>
		/// The current source mode, from 0 to 7. Button_SearachSource takes its own mode argument,
		/// but the navigation and play methods test this field.
		/// </summary>
		internal int iMode = 0;	
		/// <summary>
		/// Live toggle: 1 means stopped and 0 means attached. Button_Live flips it with (iLive + 1)
		/// % 2, so 1 becomes 0 to start and 0 becomes 1 to stop.
		/// </summary>
		internal int iLive = 1;
		
	    /// <summary>
		/// /////////////////////// PARAMETERS //////////////////////////
		/// </summary>
		
		  ///////////////////////////////////////////////////////////////////////////
		/// For Image Matching	
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageAbsoultePathList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		/// <summary>
		/// Each of these lists wraps the array of the same topic below. setLists fills all of them
		/// from one source, and navigation moves them with the same call, so position i in each
		/// list refers to the same image.
		/// </summary>
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageIDList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageNameList = new Peldador.TransApplet70.ImageList70.ImageList70();		
		internal Peldador.TransApplet70.ImageList70.ImageList70 imagePathList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageXList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageYList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageWList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		internal Peldador.TransApplet70.ImageList70.ImageList70 imageHList = new Peldador.TransApplet70.ImageList70.ImageList70();	

		/// <summary>
		/// Arrays for the current source. imageAbsoultePath comes from the loader's source-specific
		/// script.input call; the other seven come from getSourcedata. Position i in every array
		/// refers to the same item.
		/// </summary>
		internal string[] imageAbsoultePath = null;
		internal string[] imageID = null;
		internal string[] imageName = null;
		internal string[] imagePath = null;
		internal string[] imageX = null;
		internal string[] imageY = null;
		internal string[] imageW = null;
		internal string[] imageH = null;

		/// <summary>
		/// The fields of the current record. Source navigation and result navigation both overwrite
		/// them, so they always hold whichever was shown last. X, Y, W and H start as "0".
		/// </summary>
		internal string theAbsoluete= "";
		internal string theID = "";
		internal string theName = "";
		internal string thePath = "";
		internal string theX = "0";
		internal string theY = "0";
		internal string theW = "0";
		internal string theH = "0";	
		/// <summary>
		/// Only the result navigation methods write this, so after source navigation it still holds
		/// the last result's score.
		/// </summary>
		internal string theScore = "0";

		/// //////////////////////////////////////////////////////////////////////////////
		/// For Result List
		internal Peldador.TransApplet70.ImageList70.ImageList70 outputImageAbsoultePathList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageIDList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageNameList = new Peldador.TransApplet70.ImageList70.ImageList70();		
		Peldador.TransApplet70.ImageList70.ImageList70 outputImagePathList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageXList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageYList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageWList = new Peldador.TransApplet70.ImageList70.ImageList70();	
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageHList = new Peldador.TransApplet70.ImageList70.ImageList70();		
		Peldador.TransApplet70.ImageList70.ImageList70 outputImageScoreList = new Peldador.TransApplet70.ImageList70.ImageList70();
		/////////////////////////////////////////////////////////////////////////////////	
				
		internal string[] outputImageID = null;
		internal string[] outputImageName = null;
		internal string[] outputImageScore = null;		
		internal string[] outputImagePath = null;
		internal string[] outputImageX = null;
		internal string[] outputImageY = null;
		internal string[] outputImageW = null;
		internal string[] outputImageH = null;
	    ////////////////////////////////////////////////////////////////////////
	    /// Database related
			
		internal string dbmsSQL = "NA";
		/// /////////////////////////////////////////////////////////

	
		internal GuiVideoLiveParameters videoLiveParameters = null;
     //////////////////////////////////////////////////////////////////

        private bool basicCheck()
        {
            return true;
        }

		/// ////////////////////////////////
        public GUIRelated(Form1 f1)
        {       
            // The form must already have mainMenuToAPI, softwareDir and timer1 set when this runs.
            // The temp folder is softwareDir + "temp" + separator, so softwareDir "/app/" gives
            // "/app/temp/". softwareDir must therefore end with a separator.
            this.f = f1;
			
	        /// ////////////////////////
	        script = f.mainMenuToAPI.script;	
			
			/// Video Live Process parameters
			///////////////////////////////		
			/// from MainMenutAPI
            videoLiveParameters = new GuiVideoLiveParameters(f.softwareDir + "temp" + Path.DirectorySeparatorChar, f.timer1.Interval);
			    
        }
	 
	  /// <summary>
	  /// Replaces the text of label1 rather than appending to it, so only the latest status stays
	  /// visible.
	  /// </summary>
	  internal void setStatus(string s)
	 {
	      f.label1.Text = s;
	 }  
	 
	/// /////////////////////////////////////////

        public bool Button_Key()
        {			
	        // Cancelling the file dialog returns false before any state changes, so bTrain and
	        // pictureBox1 keep their previous images.
	        if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;
            String FileName =  f.openFileDialog1.FileName;		
			try
			{	
				 // The Bitmap constructor throws on a missing or non-image file. The catch turns
				 // that into a status message and false, leaving bTrain untouched.
				 bTrain = new Bitmap(FileName);				 
				 f.pictureBox1.Image = bTrain;
				 f.textBox1.Text = FileName;

				f.richTextBox1.AppendText("Display Key Segment:\n " + FileName +"\n");
		    }				    			    
			catch
			{
			    setStatus("Invalid key image !");	
			    return false;
		    }
	
			return true;
			
        }
		
		
		 /// <summary>
		 /// Same as Button_Key, but the path comes from textBox1 instead of a dialog. Writing
		 /// textBox1 back puts the same text into it again.
		 /// </summary>
		 public bool TextBox_Key()
        {							
			try
			{					        
			    String FileName = f.textBox1.Text;
			    
				bTrain = new Bitmap(FileName);				
				f.pictureBox1.Image = bTrain;
				f.textBox1.Text = FileName;		
				
				f.richTextBox1.AppendText("Display Key Segment:\n " + FileName +"\n");
		    }
		    catch
		    {
		        setStatus("Invalid key image !");
		        return false;
		    }

			return true;			
        }
        
        /// <summary>
        /// Checks File.Exists first so a missing file is reported in both the status and the log.
        /// The catch still covers files that exist but cannot be read as an image. This method does
        /// not rewrite textBox1.
        /// </summary>
        internal bool Button_Key_displayOnly()
        {							
			if(!File.Exists(f.textBox1.Text))
            {
                setStatus("Invalid key image !");
                f.richTextBox1.AppendText("Invalid key image!\n");
                return false;
            }
            
			try
			{		
			    String FileName = f.textBox1.Text;			        
				
				bTrain = new Bitmap(FileName);				
				f.pictureBox1.Image = bTrain;							
				f.richTextBox1.AppendText("Display Key Segment:\n " + FileName +"\n");
		    }
		    catch
		    {
		        setStatus("Invalid key image !");	
		        f.richTextBox1.AppendText("Invalid key image!\n");
		        return false;
		    }

			return true;			
        }
	
		

        /// <summary>
        /// Loads the key path into pictureBox3, which is the input to both preprocessing buttons.
        /// It must therefore run before either of them.
        /// </summary>
        public bool Button_OriginalImage()
        {			
	
			try
			{		
	            String FileName = f.textBox1.Text;		
				bTrain = new Bitmap(FileName);
				f.pictureBox3.Image = (Image)bTrain;			
				f.textBox1.Text = FileName;	
				
				// The status shows the size, for example "Display Original: k.png (640, 480)" for
				// a 640 by 480 image.
				setStatus("Display Original: "+ FileName + " (" + bTrain.Width.ToString() + ", " + bTrain.Height.ToString() + ")");								    			    
            }
			catch
			{
			    setStatus("Invalid key image !");		    
			    return false;
			}
  	        return true;		
		}
			
	  /// <summary>
	  /// The black-and-white preprocessing step. It returns true on every path, including when it
	  /// stops early, so callers cannot use the result to detect failure. Only the status text
	  /// reports it.
	  /// </summary>
	  public bool Button_ImagePreprocessing1()
        {  	
		
		    if(f.pictureBox3.Image == null)
            {
                setStatus("Please click the first button!\n");			
                return true;
            }
            
            // Passes pictureBox3's current image itself, not a clone. The filter's returned bitmap
            // goes to pictureBox4, where Button_ImageProcessing reads it.
            Bitmap bitmapTransform = script.imagePreProcessingFilter.getPreProcessingImageBW((Bitmap)f.pictureBox3.Image);  
            
            if(bitmapTransform == null)
            {
                setStatus("Preprocessing Fails!\n");			
                return true;
            }
            
            f.pictureBox4.Image = bitmapTransform;  
            setStatus("Display Preprocessing Image:  ("  + bitmapTransform.Width.ToString() + ", "  + bitmapTransform.Height.ToString() + ")");		            

          	   
 		    return true;          
        }
        
         /// <summary>
         /// The colour version of Button_ImagePreprocessing1. It has the same guards and return
         /// values, and also writes its output to pictureBox4.
         /// </summary>
         public bool Button_ImagePreprocessing2()
        {  	
		
		    if(f.pictureBox3.Image == null)
            {
                setStatus("Please click the first button!\n");			
                return true;
            }
            
            Bitmap bitmapTransform = script.imagePreProcessingFilter.getPreProcessingImageColor((Bitmap)f.pictureBox3.Image);  
            
            if(bitmapTransform == null)
            {
                setStatus("Preprocessing Fails!\n");			
                return true;
            }
            
            f.pictureBox4.Image = bitmapTransform;  
            setStatus("Display Preprocessing Image:  ("  + bitmapTransform.Width.ToString() + ", "  + bitmapTransform.Height.ToString() + ")");		            

          	   
 		    return true;          
        }
	
	   /// <summary>
	   /// The third stage. It reads pictureBox4, which means one of the preprocessing buttons must
	   /// run first, and shows the result in pictureBox5.
	   /// </summary>
	   public bool Button_ImageProcessing()
        {  	
		
		    // Only a missing pictureBox4 image returns false. A filter failure or an exception
		    // still returns true, with the reason written to the status.
		    bool processOK = false;
		    
		    try
		    {
		        if(f.pictureBox4.Image == null)
                {
                    setStatus("Please click the a preprocessing button!\n");			
                    return false;
                }
               
                // Works on a clone, and the same clone is displayed afterward. Whatever
                // imageProcess does to the bitmap given to setImage appears in pictureBox5, while
                // pictureBox4 keeps its own image.
                Bitmap bitmapTransform = (Bitmap)(f.pictureBox4.Image.Clone());                
                                   
                script.imageProcessingFilter.setImage(bitmapTransform);            
                processOK = script.imageProcessingFilter.imageProcess();                
                
                // On failure the status shows the filter's own getMessage text, which
                // Button_Filtered does not do.
                if(!processOK)
                {
                     setStatus("Processing Fails: " + script.imageProcessingFilter.getMessage());			    
                     return true;
                }
                
                 f.pictureBox5.Image = bitmapTransform;                     
                 
                 setStatus("Display processing Image:  ("  + bitmapTransform.Width.ToString() + ", "  + bitmapTransform.Height.ToString() + ")");		                        
            }
            catch (Exception e)
            {           
                // Any exception from the filter calls or the clone ends up here. The full
                // exception text goes to label1 and the method still returns true.
                setStatus(e.ToString());
            }

            return true;          
        }

        /// <summary>
        /// Runs the whole chain on the key path in textBox1: load it, apply black-and-white
        /// preprocessing to a clone, process, and replace pictureBox1 with the result. bTrain keeps
        /// the unfiltered bitmap while pictureBox1 shows the filtered one.
        /// </summary>
        public bool Button_Filtered()
        {
		    bool processOK = false;
		    Bitmap bitmapTransform = null;
		    
		    try
		    {
		        // A failed load returns false here, before any filter runs.
		        bTrain = new Bitmap(f.textBox1.Text);				 
				f.pictureBox1.Image = (Image)bTrain;				
		        f.richTextBox1.AppendText("Display Key Segment:\n " + f.textBox1.Text +"\n");
		    }
		    catch
		    {
		        setStatus("Invalid key image !");		        
			    return false;
		    }
		    		    
            if(f.pictureBox1.Image == null)
            {
                setStatus("Please select a key image!\n");			
                return true;
            }
            
            // PreProcessing Filter
            bitmapTransform = script.imagePreProcessingFilter.getPreProcessingImageBW((Bitmap)(f.pictureBox1.Image.Clone() ));            
            
        	// A preprocessing failure returns false here, but a processing failure below returns
        	// true. Callers see two different results for the two failure kinds.
        	if(bitmapTransform == null)
            {
                 setStatus("Preprocessing Fails!\n");			    
                 return false;
            }
          
            // Image Process Filter
            script.imageProcessingFilter.setImage(bitmapTransform);            
            processOK = script.imageProcessingFilter.imageProcess();
            
            if(!processOK)
            {
                 setStatus("Processing Fails!\n");			    
                 return true;
            }
            
            // Only reached after imageProcess succeeds, so pictureBox1 is replaced only by a fully
            // processed bitmap.
            f.pictureBox1.Image = bitmapTransform;           
                                               
            setStatus("Display Filtered Image:  ("  + bitmapTransform.Width.ToString() + ", "  + bitmapTransform.Height.ToString() + ")");		            
            // Writes the same size text to both the status label and the log, for example "(320,
            // 240)".
            f.richTextBox1.AppendText("Display Filtered Image:  ("  + bitmapTransform.Width.ToString() + ", "  + bitmapTransform.Height.ToString() + ")\n");			  
            return true;

        }

	
	
       ////////////////////////////

       public void Button_SearachSource(int iMode)
       {
			// Clearing canLiveStart on every source selection means Button_Live refuses to run
			// until mode 7 has been chosen again. The iMode parameter hides the field of the same
			// name. Values outside 0 to 7 fall back to the directory loader, and every loader's
			// bool result is discarded.
			canLiveStart = false;
			if(iMode == 0) searachSource0();
			else if(iMode == 1) searachSource1();
			else if(iMode == 2) searachSource2();
			else if(iMode == 3) searachSource3();		
			else if(iMode == 4) searachSource4();	
			else if(iMode == 5) searachSource5();		
			else if(iMode == 6) searachSource6();	
			else if(iMode == 7) searachSource7();		
			else searachSource0();
	   
			
			
       }
       
       /// <summary>
       /// Each loader calls this after its script.input list call, so the seven metadata arrays
       /// read here belong to the same source as imageAbsoultePath.
       /// </summary>
       private void getSourcedata()
       {			
	        
	        imageID = script.input.getID();
	        imageName = script.input.getName();
	        imagePath = script.input.getPath();
	        imageX = script.input.getX();
			imageY = script.input.getY();
			imageW = script.input.getW();
			imageH = script.input.getH();
       
       }

		/// <summary>
		/// Must run after imageAbsoultePath and getSourcedata are both assigned. Otherwise the
		/// lists would wrap the previous source's arrays.
		/// </summary>
		private void setLists()
		{	        	        
		    imageAbsoultePathList.setList(imageAbsoultePath);
		    imageIDList.setList(imageID);         
            imageNameList.setList(imageName);         
			imagePathList.setList(imagePath);         
			imageXList.setList(imageX);         
			imageYList.setList(imageY);         
			imageWList.setList(imageW);         
			imageHList.setList(imageH);         

			        
		
		}
		
		/// <summary>
		/// Wraps the eight output arrays, including score but not the absolute path. All of them
		/// must be assigned first, or the lists get whatever they held before.
		/// </summary>
		internal void setListsOutput()
		{	        	        
		    
		    outputImageIDList.setList(outputImageID);         
            outputImageNameList.setList(outputImageName);         
			outputImagePathList.setList(outputImagePath);                     
			outputImageXList.setList(outputImageX);         
			outputImageYList.setList(outputImageY);         
			outputImageWList.setList(outputImageW);         
			outputImageHList.setList(outputImageH);       
			outputImageScoreList.setList(outputImageScore);  
			
	    }
       
        /// <summary>
        /// Puts the source label in textBox2, replaces the log with a header, then adds one indexed
        /// line per path, for example "0 /img/a.jpg" then "1 /img/b.jpg". imageAbsoultePath must
        /// not be null; every caller checks this first.
        /// </summary>
        private void printList(string textBoxString, string richtextBoxString)
        {
            f.textBox2.Text = textBoxString;
			f.richTextBox1.Text = richtextBoxString;

			for(int i=0;i<imageAbsoultePath.Length;i++)
			{						
				f.richTextBox1.AppendText("" + i + " " + imageAbsoultePath[i] + "\n");		
			}     
       
        }
        
		/// <summary>
		/// Directory mode. The user picks any file and its folder becomes the source, so picking
		/// /data/cats/a.jpg lists /data/cats. Only this loader checks script and script.input for
		/// null before using them.
		/// </summary>
		private bool searachSource0()
		{
		   try
		    {
		  		if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;

			    string d  = Path.GetDirectoryName(f.openFileDialog1.FileName);
			    
			    if(script == null)
				{
					f.richTextBox1.AppendText("Script object fails!\n");
					return false;
				}
				
				if(script.input == null)
				{
					f.richTextBox1.AppendText("Script.input object fails!\n");
					return false;
				}
				
				// A null result means the source could not be read. Every loader checks for null
				// and stops before printList, which would otherwise fail on a null array.
				imageAbsoultePath = script.input.getDirList(d);    
							
				if(imageAbsoultePath == null)
				{
					f.richTextBox1.AppendText("Data Source fails!\n");
					return false;
				}
				
				// The order is fixed: metadata, printout, lists, then Button_First_source(false).
				// The first item needs the lists filled, and false keeps the printed list in the
				// log.
				getSourcedata();
				     
				printList(d, d+":\n");	       																			
		
				setLists();
				
		    }
		    catch (Exception e)
			{

				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}
                
			return Button_First_source(false);
		}
        
		/// <summary>
		/// Single-file mode. The chosen file path itself, not its folder, is passed to getFileList,
		/// and is also shown as the header.
		/// </summary>
		private bool searachSource1()
		{
		  try  
		    {
               if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;

               string d  = f.openFileDialog1.FileName;

               imageAbsoultePath = script.input.getFileList(d);
               if(imageAbsoultePath == null)
			    {
				    f.richTextBox1.AppendText("Data Source fails!\n");
				    return false;
			    }
			    
			    getSourcedata();
			    printList(d, d+":\n");					    						
                setLists();
                
                
            }
            catch (Exception e)
			{

				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}

            return Button_First_source(false);
		}
		
		/// <summary>
		/// Subdirectory mode. Like mode 0 it uses the chosen file's folder, but it asks
		/// getSubDirList for the listing.
		/// </summary>
		private bool searachSource2()
		{
		  try  
		  {	
               if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;
               
               string d  = Path.GetDirectoryName(f.openFileDialog1.FileName);                             
               imageAbsoultePath = script.input.getSubDirList(d);

               if(imageAbsoultePath == null)
			    {
				    f.richTextBox1.AppendText("Data Source fails!\n");
				    return false;
			    }
			    
			    getSourcedata();
			    
			    printList(d, d+":\n");		    									
                
                setLists();                
            }
           catch (Exception e)
			{

				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}

            return Button_First_source(false);
		}
		
        /// <summary>
        /// File-segment mode. The chosen file is passed to getFileSegmentList. The X, Y, W and H
        /// arrays from getSourcedata then describe regions shown by printSource.
        /// </summary>
        private bool searachSource3()
		{
		  try  
		    {
		
               if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;

               string d  = f.openFileDialog1.FileName;
               
               imageAbsoultePath = script.input.getFileSegmentList(d);
               if(imageAbsoultePath == null)
			    {
				    f.richTextBox1.AppendText("Data Source fails!\n");
				    return false;
			    }
			    
			    getSourcedata();
			    
			    printList(d, d+":\n");					    						
                setLists();                
                
            }
			catch (Exception e)
			{				
				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}

            return Button_First_source(false);
		}
		
		/// //////////////////////////////////////////////////////
		///  database part
		
		internal void setSQL(string s)
		{
		    // Stores the query that getSQL returns. The database modes read it right after their
		    // modal dialog closes.
		    dbmsSQL = s;
		}
		
		internal string getSQL()
		{
		    return dbmsSQL;
		}
		/// <summary>
		/// Database mode. The chosen file goes to textBox2, then a modal Parameter_DbmsInput dialog
		/// opens with this object and mode 0. ShowDialog blocks until that dialog closes, and only
		/// then is the query read back through getSQL.
		/// </summary>
		private bool searachSource4()
		{
		   try  
		    {
                if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;

                string d  = f.openFileDialog1.FileName;
				f.textBox2.Text = d;		
            
                string sql = "";            
                Parameter_DbmsInput pdi = new Parameter_DbmsInput(this, 0);
                pdi.ShowDialog();            
                sql = getSQL();
            
                                            
                f.richTextBox1.AppendText("Database: " + d + "\n");
                f.richTextBox1.AppendText("Query: " + sql + "\n");
            

                // The chosen database path and the query together choose the items. The query is
                // also logged and used as the printList header instead of the path.
                imageAbsoultePath = script.input.getAccessList(d, sql);
                // Unlike the other loaders, this one reads the metadata arrays before the null
                // check on imageAbsoultePath.
                getSourcedata();
                
                if(imageAbsoultePath == null)
			    {
				    f.richTextBox1.AppendText("Data Source fails!\n");
				    return false;
			    }
			    
			    
			    
			    
			    printList(d, sql + ":\n");					    						
			    
			    
                setLists();
                
            }
            catch (Exception e)
			{				
				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}

            return Button_First_source(false);
		}
        
		/// <summary>
		/// Database segment mode. It opens the same dialog with mode 1, then asks
		/// getAccessSegmentList, and logs a segment-specific message on a null result.
		/// </summary>
		private bool searachSource5()
		{
		  try  
		    {
		
                if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return false;

                string d  = f.openFileDialog1.FileName;  
				f.textBox2.Text = d;		
            
                string sql = "";            
                Parameter_DbmsInput pdi = new Parameter_DbmsInput(this, 1);
                pdi.ShowDialog();            
                sql = getSQL();
                
                
                f.richTextBox1.AppendText("Database: " + d + "\n");
                f.richTextBox1.AppendText("Query: " + sql + "\n");
                
                imageAbsoultePath = script.input.getAccessSegmentList(d, sql);
				if(imageAbsoultePath == null)
			    {
				    f.richTextBox1.AppendText("Access segment fails!\n");
				    return false;
			    }
			    
			    getSourcedata();
			    
			    printList(d, sql + ":\n");					    						
                setLists();                
 
			
            }
			catch (Exception e)
			{				
				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}

            return Button_First_source(false);
		}
		
		/// <summary>
		/// Video-file mode. Cancelling returns true here, while the other loaders return false.
		/// This mode does not fill the image lists; navigation uses videoFilePointer instead.
		/// </summary>
		private bool searachSource6()
		{
		   try  
		   {				
                if(f.openFileDialog1.ShowDialog() != DialogResult.OK) return true;

                // Only three casings of the extension pass, so "clip.avi", "clip.AVI" and
                // "clip.Avi" are accepted but "clip.aVi" is rejected with a message.
                bool f3 = (f.openFileDialog1.FileName.EndsWith(".avi") || f.openFileDialog1.FileName.EndsWith(".AVI") || f.openFileDialog1.FileName.EndsWith(".Avi"));
				

				if(!f3)
                { 
                    f.richTextBox1.Text = "Not *.avi file\n";
                    return false;
                }              
                // setVideoFile must come before getVideoFileStatus. On failure the log shows the
                // video object's getMessage text.
                script.aviVideo70.setVideoFile(f.openFileDialog1.FileName);			
				if(!script.aviVideo70.getVideoFileStatus())
				{
					f.richTextBox1.Text = "Video Selection Fail!\n" + script.aviVideo70.getMessage();
           		    return false;
				}
                f.textBox2.Text = script.aviVideo70.getVideoFile();
                f.richTextBox1.AppendText(f.openFileDialog1.FileName + "\n");
				// Points the frame output at the temp folder built in the constructor, then logs
				// the folder the video object reports back.
				script.aviVideo70.setVideoToImagesDir(videoLiveParameters.imageOutputFolder);
				f.richTextBox1.AppendText("Video To Image Directory: \n" + script.aviVideo70.getVideoToImagesDir() + "\n");
                       	
  				// Resets to frame 0 and shows it, so Next then moves to frame 1.
  				videoFilePointer = 0;
                f.pictureBox2.Image = script.aviVideo70.getBitmap(videoFilePointer);                                   
            }
			catch (Exception e)
			{				
				f.richTextBox1.AppendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Set only by searachSource7 and cleared by every Button_SearachSource call. Button_Live
		/// checks it together with iMode == 7.
		/// </summary>
		internal bool canLiveStart = false;
		
		/// <summary>
		/// Live mode. It calls initialization on lv63, then sets canLiveStart. The large-window
		/// view only starts later, when Button_Live attaches it.
		/// </summary>
		private void searachSource7()
		{
			
			
			//Activate LiveVideo and prepare for use.
			f.mainMenuToAPI.lv63.initialization();	
	
			canLiveStart = true;
			
			f.textBox2.Text = "Live Video start in ther Panel";
			f.richTextBox1.Text = "Live Video start in the small window!\nTo start live video in the large window, \nclick Live button!";
		}
              		        
		/// <summary>
		/// Acts only when mode 7 is attached (iLive 0). It sets iLive back to 1, restores the
		/// button label and detaches, so an attached live view does not carry over into the next
		/// mode.
		/// </summary>
		private void stopLive()
            {
            if(iMode == 7 && iLive == 0) 
               {
                iLive = (iLive + 1) % 2;
                f.button6.Text = "Live Start";
				f.mainMenuToAPI.lv63.detach();
                }
			}	        

		
        /// <summary>
        /// stopLive must run before iMode changes, because it tests iMode == 7. The modulus wraps 7
        /// back to 0.
        /// </summary>
        public void Button_Mode()
        {
			stopLive();
            iMode = (iMode+1) % strMode.Length;
	        Button_Mode_consistent();
        }
        
         /// <summary>
         /// Maps iMode to the button3 label. Any value outside 0 to 7 is reset to 0, so callers
         /// that set iMode directly can call this to bring it back into range and resync the label.
         /// </summary>
         public void Button_Mode_consistent()
        {
			if(iMode == 0) f.button3.Text = strMode[0];
            else if(iMode == 1) f.button3.Text = strMode[1];
            else if(iMode == 2) f.button3.Text  = strMode[2];
            else if(iMode == 3) f.button3.Text = strMode[3];
            else if(iMode == 4) f.button3.Text = strMode[4];
            else if(iMode == 5) f.button3.Text  = strMode[5];
            else if(iMode == 6) f.button3.Text = strMode[6];
            else if(iMode == 7) f.button3.Text = strMode[7];
            else
            {
                iMode = 0;
                f.button3.Text = strMode[0];
            }

            // Logs the mode label, for example "Input source: Video File" for mode 6.
            f.richTextBox1.AppendText("Input source: " + f.button3.Text + "\n");
        }      


	/// path, name, id, x, y, w, h, 
	
        private void data_First_Source()
        {                           
			   // Moves all eight lists to their first entry in the same step. The fields describe
			   // one record only while every list sits at the same position.
			   theAbsoluete = imageAbsoultePathList.getFirst();
			   theID = imageIDList.getFirst();
			   theName = imageNameList.getFirst();
			   thePath = imagePathList.getFirst();
			   theX = imageXList.getFirst();
			   theY = imageYList.getFirst();
			   theW = imageWList.getFirst();
			   theH = imageHList.getFirst();

        }


        private void data_Next_Source()
        {                            
			   // Advances every list by one with getNext. What happens past the last entry is left
			   // to the list type.
			   theAbsoluete = imageAbsoultePathList.getNext();
			   theID = imageIDList.getNext();
			   theName = imageNameList.getNext();
			   thePath = imagePathList.getNext();
			   theX = imageXList.getNext();
			   theY = imageYList.getNext();
			   theW = imageWList.getNext();
			   theH = imageHList.getNext();

        }

        private void data_Previous_Source()
        {                             

			   // Moves every list back by one with getPrevious. All lists are moved together so
			   // they keep the same position.
			   theAbsoluete = imageAbsoultePathList.getPrevious();
			   theID = imageIDList.getPrevious();
			   theName = imageNameList.getPrevious();
			   thePath = imagePathList.getPrevious();
			   theX = imageXList.getPrevious();
			   theY = imageYList.getPrevious();
			   theW = imageWList.getPrevious();
			   theH = imageHList.getPrevious();

        }
        
        
      
        void printSource()
        {                         
            // Appends the current record. The segment line lists X Y W H in order, for example
            // "Segment: 10 20 100 50".
            f.richTextBox1.AppendText("ID: " + theID + "\n");
            f.richTextBox1.AppendText("Name: " + theName + "\n");
            f.richTextBox1.AppendText("Path: " + thePath + "\n");
            f.richTextBox1.AppendText("Segment: " + theX + " " + theY + " " + theW + " " + theH + "\n");            

        }
        
         /// <summary>
         /// Play for video mode. It requires a valid video, then flips the same three pieces of
         /// state as Button_Play. An exception goes to the log and returns false.
         /// </summary>
         public bool Button_Play6()
        {
			try {
			 if(!script.aviVideo70.getVideoFileStatus())
			{
				f.richTextBox1.Text = "Video Selection Fail!\n";           			   			   
			    return false;
			}
			
            if(!isPlaying)
            {
				isPlaying = true;
				f.button5.Text = "Stop";
                f.timer1.Enabled = true;
            }
            else
            {
				isPlaying = false;
				f.button5.Text = "Play";
				f.timer1.Enabled = false;
            }
			}
			catch (Exception ex)
			{
				f.richTextBox1.AppendText(ex.ToString() + "\n");
				return false;
			}
            return true;
        }
						
				        
		/// <summary>
		/// Mode 7 has nothing to play and returns false. Mode 6 goes to Button_Play6. Every other
		/// mode needs the path list to report a loaded source first.
		/// </summary>
		public bool Button_Play()
        {            
         
               if(iMode == 7)      
                return false;  
               
        
               if(iMode == 6)
                 return Button_Play6();
                                     			
               if(!imageAbsoultePathList.getStatus())
               {
                  f.richTextBox1.Text = "Display Search Image Fail!\nPlease specify search source!\n";			    
			      return false;
               }
               
			  // Starting enables timer1 and stopping disables it. This method does not move
			  // through images itself.
			  if(!isPlaying)
			  {
					isPlaying = true;
					f.button5.Text = "Stop";
			        f.timer1.Enabled = true;
			  }
			  else
			  {
			  
					isPlaying = false;
					f.button5.Text = "Play";
			        f.timer1.Enabled = false;
			  }
			  return true;
        }
        
         /// <summary>
         /// Rewinds the video to frame 0 and shows it, and the frame counter is not logged. An
         /// exception from the video object is logged and returns false.
         /// </summary>
         public bool Button_First_source6()
        {						
			 try {
			 if(!script.aviVideo70.getVideoFileStatus())
			{
				f.richTextBox1.Text = "Video Selection Fail!\n";           			   			   
			    return false;
			}


          
           
            videoFilePointer = 0;
				
            f.pictureBox2.Image = script.aviVideo70.getBitmap(videoFilePointer);
			}
			catch (Exception ex)
			{
				f.richTextBox1.AppendText(ex.ToString() + "\n");
				return false;
			}
 			return true;			
        }
        
		/// <summary>
		/// Loaders pass false so the printed list stays in the log. true clears the log before the
		/// record is printed. Mode 6 goes to the video version and mode 7 returns false.
		/// </summary>
		public bool Button_First_source(bool printNewLine)
        {
            if(iMode == 6)
              return Button_First_source6();
            
            if(iMode == 7)
              return false;
    
        
            
            // getStatus is called on the path list before its null test below.
            if(!imageAbsoultePathList.getStatus())
           {
              f.richTextBox1.Text = "Display Search Image Fail!\nPlease specify search source!\n";			    
			  return false;
           }
            
			if(imageAbsoultePathList == null)
            {
               f.richTextBox1.Text = "Display Search Image Fail!\nPlease specify search source!\n";			    
			   return false;
            }
            
            // The record fields are taken from the lists before the load. If loading fails, they
            // still describe the entry whose image could not be opened.
            data_First_Source();  
                                    
            try
            {		
				// Trim strips surrounding whitespace from the path, for example " a.jpg\n" becomes
				// "a.jpg", so stray spaces in listed entries still load.
				bSearch = new Bitmap(theAbsoluete.Trim());
			    f.pictureBox2.Image = (Image)bSearch;
	         }
		     catch
		     {		         
			      setStatus("Invalid image: " + theAbsoluete + "\n");	
			      return false;
				}
				
				if(printNewLine)
            	           f.richTextBox1.Text = "";
            	                          
                printSource();
            
            return true;
        }

        
        
        /// <summary>
        /// Steps forward through the frames and wraps around: with 100 frames, pointer 99 gives (99
        /// + 1) % 100 = 0. A frame count of zero makes the % throw DivideByZeroException, which the
        /// catch logs before returning false.
        /// </summary>
        private bool Button_Next_source_6()
       {
           try
			{
			 if(!script.aviVideo70.getVideoFileStatus())
			{
				f.richTextBox1.Text = "Video Selection Fail!\n";           			   			   
			    return false;
			}

                videoFilePointer = (videoFilePointer + 1) % script.aviVideo70.getNumberOfFrames();
                f.richTextBox1.Text = "Frame " + videoFilePointer + "\n";

                f.pictureBox2.Image = script.aviVideo70.getBitmap(videoFilePointer);
            }
			catch (Exception ex)
			{
				f.richTextBox1.AppendText(ex.ToString() + "\n");
				return false;
			}
           return true;
        }
        
				
		  /// <summary>
		  /// The frame index shared by the First, Next and Previous handlers in mode 6.
		  /// searachSource6 and Button_First_source6 reset it to 0.
		  /// </summary>
		  private int videoFilePointer = 0;
        
		 /// <summary>
		 /// Needs both canLiveStart and iMode == 7, and prints the same message if either is
		 /// missing.
		 /// </summary>
		 public bool Button_Live() 
		{                            
             if(!canLiveStart)
             {
                f.richTextBox1.Text = "Please set the mode to Live Video\n and click the source button!\nThe Mode button is right in front of the Live button.\n";			             
			    return false;
             }
             
			 if(iMode != 7)
			{
			    f.richTextBox1.Text = "Please set the mode to Live Video\n and click the source button!\nThe Mode button is right in front of the Live button.\n";			    
			    return false;
			}

			  // Toggles between attach (iLive 0) and detach (iLive 1). For example, the first
			  // press after mode 7 is chosen turns 1 into 0 and attaches.
			  iLive = (iLive + 1) % 2;
			  if(iLive == 0)
			  {
			       f.button6.Text = "Live Stop";			  
	               f.mainMenuToAPI.lv63.attach();
	               f.richTextBox1.Text = "Live Start, click the same button to stop!";
			  }
			  else if(iLive == 1)
			  {
			       f.button6.Text = "Live Start";			  
	               f.mainMenuToAPI.lv63.detach();
	                f.richTextBox1.Text = "Live Stop, click the same button to start!";
			  }
			               
			  return true;
        }

		
        /// <summary>
        /// Unlike Button_First_source, this always clears the log before printing the record. A
        /// failed load leaves the log as it was, with the list positions already moved.
        /// </summary>
        public bool Button_Next_source()
        {
            if(iMode == 6)
              return Button_Next_source_6();
            
            if(iMode == 7)
              return false;
    
            if(!imageAbsoultePathList.getStatus())
            {
               f.richTextBox1.Text = "Display Search Image Fail!\nPlease specify search source!\n";			    
			   return false;
            }
        
            data_Next_Source();   
                                             
            try
            {		
			    bSearch = new Bitmap(theAbsoluete.Trim());
			    f.pictureBox2.Image = (Image)bSearch;
	         }
		     catch
		     {		         
			      setStatus("Invalid image: " + theAbsoluete + "\n");	
			      return false;
				}	
				
				f.richTextBox1.Text = "";                         
                printSource();
            
            return true;
        }
        

      /// <summary>
      /// C# % keeps the sign of the left operand. With 100 frames, pointer 0 gives (0 - 1) % 100 =
      /// -1, and adding 100 gives 99, so Previous wraps from the first frame to the last.
      /// </summary>
      public bool Button_Previous_source6()
      {                
           try
          {           
			 if(!script.aviVideo70.getVideoFileStatus())
			{
				f.richTextBox1.Text = "Video Selection Fail!\n";           			   			   
			    return false;
			}
            
              videoFilePointer = (videoFilePointer - 1) % script.aviVideo70.getNumberOfFrames();
              if(videoFilePointer < 0)
                 videoFilePointer += script.aviVideo70.getNumberOfFrames();
                  
              f.richTextBox1.Text = "Frame " + videoFilePointer + "\n";
                
              f.pictureBox2.Image = script.aviVideo70.getBitmap(videoFilePointer);
            }
			catch (Exception ex)
			{
				f.richTextBox1.AppendText(ex.ToString() + "\n");
				return false;
			}
           return true;
        }
        
	    
	    
        /// <summary>
        /// Mirrors Button_Next_source but moves backward. Mode 6 goes to the frame version and mode
        /// 7 returns false.
        /// </summary>
        public bool Button_Previous_source()
        {
            if(iMode == 6)
              return Button_Previous_source6();
            
             if(iMode == 7)
               return false;
                
            if(!imageAbsoultePathList.getStatus())
            {
               f.richTextBox1.Text = "Display Search Image Fail!\nPlease specify search source!\n";			    
			   return false;
            }

            data_Previous_Source();   
                                             
            try
            {		
				bSearch = new Bitmap(theAbsoluete.Trim());
			    f.pictureBox2.Image = (Image)bSearch;
	         }
		     catch
		     {		         
			      setStatus("Invalid image: " + theAbsoluete + "\n");	
			      return false;
				}	
				
				f.richTextBox1.Text = "";                         
                printSource();
            
            return true;
        }

        //outputimage

        private void data_First_Results()
        {                
			   // Moves the eight output lists together, score included. The absolute path is
			   // rebuilt below rather than read from a list.
			   theID = outputImageIDList.getFirst();
			   theName = outputImageNameList.getFirst();
			   thePath = outputImagePathList.getFirst();
			   theX = outputImageXList.getFirst();
			   theY = outputImageYList.getFirst();
			   theW = outputImageWList.getFirst();
			   theH = outputImageHList.getFirst();
			   theScore = outputImageScoreList.getFirst();
			   
			   // Joins the path and the name with Path.Combine, so "imgs" and "a.jpg" give
			   // "imgs/a.jpg" on a '/' platform. The result is then passed through relToAbs before
			   // it is loaded.
			   theAbsoluete = Path.Combine(thePath, theName);
				theAbsoluete = f.mainMenuToAPI.bSave.relToAbs(theAbsoluete);
			   
			   
        }

        private void data_Next_Results()
        {                            
			   // Same as data_First_Results but with getNext. Each field, including the score,
			   // moves one entry forward.
			   theID = outputImageIDList.getNext();
			   theName = outputImageNameList.getNext();
			   thePath = outputImagePathList.getNext();
			   theX = outputImageXList.getNext();
			   theY = outputImageYList.getNext();
			   theW = outputImageWList.getNext();
			   theH = outputImageHList.getNext();
			   theScore = outputImageScoreList.getNext();
			   
			   theAbsoluete = Path.Combine(thePath, theName);
				theAbsoluete = f.mainMenuToAPI.bSave.relToAbs(theAbsoluete);
			   

        }

        private void data_Previous_Results()
        {                

			   // Same as data_First_Results but with getPrevious. The path is rebuilt from the
			   // path and name at the new position.
			   theID = outputImageIDList.getPrevious();
			   theName = outputImageNameList.getPrevious();
			   thePath = outputImagePathList.getPrevious();
			   theX = outputImageXList.getPrevious();
			   theY = outputImageYList.getPrevious();
			   theW = outputImageWList.getPrevious();
			   theH = outputImageHList.getPrevious();
			   theScore = outputImageScoreList.getPrevious();
			   
			   theAbsoluete = Path.Combine(thePath, theName);
			   theAbsoluete = f.mainMenuToAPI.bSave.relToAbs(theAbsoluete);

        }
	
		 /// <summary>
		 /// Result navigation depends on setListsOutput having filled the output lists. Their
		 /// status is read from outputImagePathList rather than from the absolute path list that
		 /// source navigation uses.
		 /// </summary>
		 public bool Button_First_Results(bool printNewLine)
        {
        
            if(!outputImagePathList.getStatus())
            {
               f.richTextBox1.Text = "No results available!\n";		    
			   return false;
            }
            
			if(outputImagePath == null)
            {
               f.richTextBox1.Text = "No results available!\n";		    			  
            }
            
            data_First_Results();          
            try
            {		
				bSearch = new Bitmap(theAbsoluete.Trim());
			    f.pictureBox2.Image = (Image)bSearch;
	         }
		     catch
		     {		         
			      setStatus("Invalid image: " + theAbsoluete + "\n");	
			      return false;
				}				
				
				if(printNewLine)
            	           f.richTextBox1.Text = "";
            	           
            	                 
                // Adds the score after the shared record lines. The score is the only field source
                // navigation does not print.
                printSource();
                f.richTextBox1.AppendText("Score: " + theScore + "\n");
            
            return true;
        }
        
        /// <summary>
        /// Like Button_First_Results but advances one entry. printNewLine decides whether the log
        /// is cleared before the record is printed.
        /// </summary>
        public bool Button_Next_Results(bool printNewLine)
        {
            if(!outputImagePathList.getStatus())
            {
               f.richTextBox1.Text = "No results available!\n";		    
			   return false;
            }
            
			if(outputImagePath == null)
            {
               f.richTextBox1.Text = "No results available!\n";		    			  
            }
           
            data_Next_Results();   
                                             
            try
            {		
				bSearch = new Bitmap(theAbsoluete.Trim());
			    f.pictureBox2.Image = (Image)bSearch;
	         }
		     catch
		     {		         
			      setStatus("Invalid image: " + theAbsoluete + "\n");	
			      return false;
				}				
				
				if(printNewLine)
            	           f.richTextBox1.Text = "";
            	                 
                printSource();
                 f.richTextBox1.AppendText("Score: " + theScore + "\n");
            
            return true;
        }

       	        
        /// <summary>
        /// Like Button_Next_Results but moves back one entry, with the same checks and the same way
        /// of reporting a failed load.
        /// </summary>
        public bool Button_Previous_Results(bool printNewLine)
        {
            if(!outputImagePathList.getStatus())
            {
               f.richTextBox1.Text = "No results available!\n";		    
			   return false;
            }
            
			if(outputImagePath == null)
            {
               f.richTextBox1.Text = "No results available!\n";		    			  
            }
            

            data_Previous_Results();   
                                             
            try
            {		
				bSearch = new Bitmap(theAbsoluete.Trim());
			    f.pictureBox2.Image = (Image)bSearch;
	         }
		     catch
		     {		         
			      setStatus("Invalid image: " + theAbsoluete + "\n");	
			      return false;
				}				
				if(printNewLine)
            	             f.richTextBox1.Text = "";
            	                 
                printSource();
                f.richTextBox1.AppendText("Score: " + theScore + "\n");
            
            return true;

        }
          
    }
}
