/*
 * Splits a file path into directory, file name and ID. File.Exists is checked first because every
 * helper reads fileExist. For a missing file the directory and name are "NoFile", and so is the ID
 * unless the two-argument constructor supplies one.
 */
using System;
using System.IO;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class pathImageID
    {
        string path = "NA";
        string name = "NA";
        string ID = "0000";
        bool fileExist = true;

        string noFile = "NoFile";

        public pathImageID(string s, string ID1)
        {
            // check file exist
            fileExist = File.Exists(s);

            path = getDirectory(s);

            name = getFileName(s);

            // The supplied ID is kept even when the file does not exist.
            ID = ID1;            
        }

        public pathImageID(string s)
        {
            // check file exist
            fileExist = File.Exists(s);

            path = getDirectory(s);

            name = getFileName(s);

            ID = getIDFromFileName(name);
        }


        private string getDirectory(string s)
        {
            if (fileExist == false)
            {
                return noFile;
            }

            System.IO.FileInfo fInfo = new System.IO.FileInfo(s);
            // The directory is returned with a trailing backslash, so a name can be appended
            // directly.
            return fInfo.DirectoryName + "\\";
        }

        private string getFileName(string s)
        {
            if (fileExist == false)
            {
                return noFile;
            }

            System.IO.FileInfo fInfo = new System.IO.FileInfo(s);
            return fInfo.Name;
        }

        private string getIDFromFileName(string fn)
        {
            if (fileExist == false)
            {
                return noFile;
            }

            int i = 0;

            i = fn.LastIndexOf('.');

            string s = "";

            // Drops only the last extension: "scan.01.png" gives "scan.01". A name whose only dot
            // is its first character, like ".png", is kept whole.
            if (i > 0)
            {
                s = fn.Substring(0, i);
            }
            else
            {
                s = fn;
            }

            return s;
        }

        public bool getFileExist()
        {
            return fileExist;
        }

        public string getPath()
        {
            return path;
        }

        public string getName()
        {
            return name;
        }

        public string getID()
        {
            return ID;
        }
    }
}
