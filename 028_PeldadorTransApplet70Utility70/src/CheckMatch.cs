/*
 * Runs a check of a match file for an image folder and reports progress through a MessageWindow
 * built on a rich text box, while holding two picture boxes for the check to use. The constructor
 * stores the boxes, the folder path and the file name, and getStatus validates them before a run.
 * Each check method creates an abmBioLayerCheck with this object, runs it on the match file and
 * then clears the reference, so stop can reach a check only while it is running. getThreshold
 * instead runs abmBioLayerCheckMissed on an output file and an answer file.
 */
namespace Peldador.TransApplet70.Utility70 {
    using System;
    
    using System.Windows.Forms;
    
    using System.IO;
    using Peldador.TransApplet70.Helper70;
    
public class CheckMatch
	{
    public PictureBox p1;
    public PictureBox p2;

    abmBioLayerCheck abms2c;

    internal MessageWindow msg;

    public string path = "";
    public string matchDotTextFile = "match.txt";


    public int delay = 1000;
    public CheckMatch(
                      RichTextBox display3a,
                      PictureBox p1a,
                      PictureBox p2a,
                      string path1,
                      string fileName1)
        {
        msg = new MessageWindow(display3a);

        p1 = p1a;
        p2 = p2a;
 

        path = path1;
        // Appends a separator so file names can be joined directly to path, e.g. "imgs" becomes
        // "imgs\" on Windows or "imgs/" on Unix.
        if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) {
            path += Path.DirectorySeparatorChar;
        }

        matchDotTextFile = fileName1;
    }

    public int DelayTime
    {
        set { delay = value; }
        get { return delay; }
    }
    public bool getStatus() {
        bool b=true;
        b=Directory.Exists(path);
        if (b==false)
        {
            appendText("Image folder does not exist!\n");
            return false;
        }
        // The match file is tested exactly as given, not relative to path.
        b=File.Exists(matchDotTextFile);
        if (b == false)
        {
            appendText("Matching file does not exist:\n " + matchDotTextFile+"\n");
            return false;
        }

        if (p1 == null)
        {
            appendText("Picutre Box 1 does not exist!\n");
            return false;
        }

        if (p2 == null)
        {
            appendText("Picutre Box 2 does not exist!\n");
            return false;
        }



        return true;
    }

    public bool stop() {
        // abms2c is non-null only while a check's run call is executing, so false means no check
        // is in progress.
        if (abms2c == null) {
            return false;
        }
        return abms2c.stop();
    }
    public bool  matchDotTextCheck()
    {

        if (!File.Exists(matchDotTextFile))
        {
            setText("Invalid file: " + matchDotTextFile + "\n");
            return false;
        }

        setText("Checking "+matchDotTextFile+"...\n");
        
        abms2c = new abmBioLayerCheck(this);
        abms2c.run(matchDotTextFile);
        // Clearing the reference after run returns makes later stop calls return false.
        abms2c = null;

        return true;
    }
    public void check()
    {

        if (!File.Exists(matchDotTextFile))
        {
            setText("Invalid file: " + matchDotTextFile + "\n");
            return;
        }

        setText("Checking "+matchDotTextFile+"...\n");

        
        abms2c = new abmBioLayerCheck(this);
        abms2c.run(matchDotTextFile);
        abms2c = null;
    }
    /// <summary>
    /// The object argument is ignored, so the body does the same work as check.
    /// </summary>
    public void threadStart(object oNotUsed)
    {
        if (!File.Exists(matchDotTextFile))
        {
            setText("Invalid file: " + matchDotTextFile + "\n");
            return;
        }

        setText("Checking " + matchDotTextFile + "...\n");


        abms2c = new abmBioLayerCheck(this);
        abms2c.run(matchDotTextFile);
        // clean it up
        abms2c = null;
    }
    public bool getThreshold(String outputFile,String answerFile)
    {
        if (!File.Exists(outputFile))
        {
            setText("Invalid file: " + outputFile + "\n");
            return false;
        }
        if (!File.Exists(answerFile))
        {
            setText("Invalid file: " + answerFile + "\n");
            return false;
        }

        setText("Checking Template Matching Results!\n");

        abmBioLayerCheckMissed a = new abmBioLayerCheckMissed(this);

        a.run(0,outputFile, answerFile,1);
        a = null;

        return true;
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
}
