using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;

namespace Peldador.TransApplet70.VideoInput70
{
  /// <summary>
  /// Summary description for VideoInput70.
  /// The frames of a video (.avi) file as a list of images.
  /// The Windows AVI decoder is outside code these machines lack: ffmpeg (Debian's
  /// ffmpeg package) splits the video into frame images frame000000.bmp,
  /// frame000001.bmp, ... in the VideoToImages folder, and getBitmap(i) loads frame i.
  /// The constructor does nothing that can fail (Dos70 builds it in a field initializer).
  /// </summary>
  public class VideoInput70
  {
    string videoFile="NA";
    bool videoFileStatus=false;
    string message="";
    string videoToImagesDir=Path.Combine(Path.GetTempPath(), "VideoToImages");
    string framesDir=null; // the folder the current frames were split into
    int numberOfFrames=0;
    string framePrefix="frame";

    public VideoInput70()
    {
    }

    public void setVideoFile(string s) 
    {
      videoFile=s;
      videoFileStatus=false;
      framesDir=null;
      numberOfFrames=0;
      if(s==null || !File.Exists(s)) {
        message="Video file does not exist: "+s+"\n";
        return;
      }
      videoFileStatus=splitVideo();
    }

    public string getVideoFile() 
    {
      return(videoFile);
    }

    public bool getVideoFileStatus() 
    {
      return(videoFileStatus);
    }

    public string getMessage() 
    {
      return(message);
    }

    public void setVideoToImagesDir(string s) 
    {
      videoToImagesDir=s;
      if(videoFileStatus && framesDir!=videoToImagesDir) {
        videoFileStatus=moveFrames();
      }
    }

    public string getVideoToImagesDir() 
    {
      return(videoToImagesDir);
    }

    public int getNumberOfFrames() 
    {
      return(numberOfFrames);
    }

    public Bitmap getBitmap(int i) 
    {
      try {
        string s=Path.Combine(framesDir, framePrefix+i.ToString("D6")+".bmp");
        return new Bitmap(new MemoryStream(File.ReadAllBytes(s)));
      } catch (Exception ex) {
        message="Cannot read frame "+i+": "+ex.Message+"\n";
        return null;
      }
    }

    // ffmpeg writes every frame of the video as a bitmap into the VideoToImages folder
    bool splitVideo() 
    {
      framesDir=null;
      numberOfFrames=0;
      try {
        clearFrames();
        ProcessStartInfo psi=new ProcessStartInfo("ffmpeg",
          "-v error -y -i \""+videoFile+"\" -start_number 0 \""+
          Path.Combine(videoToImagesDir, framePrefix+"%06d.bmp")+"\"");
        psi.UseShellExecute=false;
        psi.CreateNoWindow=true;
        psi.RedirectStandardError=true;
        Process p=Process.Start(psi);
        string err=p.StandardError.ReadToEnd();
        p.WaitForExit();
        numberOfFrames=Directory.GetFiles(videoToImagesDir, framePrefix+"*.bmp").Length;
        if(p.ExitCode!=0 || numberOfFrames==0) {
          message="Cannot split the video into images: "+err+"\n";
          numberOfFrames=0;
          return false;
        }
      } catch (Exception ex) {
        message="Cannot split the video into images (ffmpeg): "+ex.Message+"\n";
        return false;
      }
      framesDir=videoToImagesDir;
      message="Video file: "+videoFile+", frames: "+numberOfFrames+"\n";
      return true;
    }

    // the frames already split go into the new VideoToImages folder: the video is decoded once
    bool moveFrames() 
    {
      try {
        clearFrames();
        foreach(string s in Directory.GetFiles(framesDir, framePrefix+"*.bmp")) {
          File.Move(s, Path.Combine(videoToImagesDir, Path.GetFileName(s)));
        }
      } catch (Exception ex) {
        message="Cannot move the video images: "+ex.Message+"\n";
        framesDir=null;
        numberOfFrames=0;
        return false;
      }
      framesDir=videoToImagesDir;
      return true;
    }

    // the VideoToImages folder, made if need be, without the frames of an earlier video
    void clearFrames() 
    {
      Directory.CreateDirectory(videoToImagesDir);
      foreach(string s in Directory.GetFiles(videoToImagesDir, framePrefix+"*.bmp")) {
        File.Delete(s);
      }
    }
  }
}
