/*
 * Manages recordings stored as *.rec files, one subfolder per vehicle identifier under
 * Paths.Recordings, and creates that root when constructed. GetFilename builds a timestamped path
 * for a new recording. GetFiles and GetVehicleIdentifiers list what already exists. DeleteFiles
 * removes files and then any vehicle folder that no longer holds recordings. Rendering and
 * printing are not supported and throw NotSupportedException.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.PocketIQ.Main.FileSupport
{
    internal class RecordingFileManager : IFileManager
    {
        #region Constructors

        public RecordingFileManager()
        {
            // Creates the recordings root up front so later writing and listing under it have a
            // parent folder.
            if(!Directory.Exists(LocalPath))
                Directory.CreateDirectory(LocalPath);
        }

        #endregion

        #region File Filter Properties

        public string LocalPath    { get { return Paths.Recordings; } }

        #endregion

        public bool OriginAtMargins { get { return false; } }
        public bool SupportsRenderToBitmap { get { return false; } }

        public FileInfo CopyTo(FileInfo source, string filename)
        {
            return source.CopyTo(filename, true);
        }

        public void DeleteFiles(string[] filenames)
        {
            // Collects each distinct parent folder name, so every folder is checked once, after
            // all deletions are done.
            var directories = new System.Collections.Generic.List<string>();
            foreach(string f in filenames)
            {
                var fi = new FileInfo(f);
                fi.Delete();
                if(!directories.Contains(fi.Directory.Name))
                    directories.Add(fi.Directory.Name);
            }

            foreach(var d in directories)
            {
                // GetFiles resolves the folder name against LocalPath, so a folder is removed only
                // when no *.rec files remain in it.
                var files = GetFiles(d);
                if(files.Length == 0)
                    Directory.Delete(Path.Combine(LocalPath, d));
            }
        }

        public string GetExternalFilename(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            // For example, a file a.rec in folder V1 gives "V1 a.rec".
            return string.Format("{0} {1}", fi.Directory.Name, fi.Name);
        }

        public string GetFilename(string vehicleId)
        {
            var direcotry = Path.Combine(LocalPath, vehicleId);
            // The name is the local time formatted yyyyMMdd HHmmss plus .rec, inside the vehicle's
            // folder. The folder itself is not created here.
            return Path.Combine(direcotry, DateTime.Now.ToString("yyyyMMdd HHmmss") + ".rec");
        }

        public FileInfo[] GetFiles(string vehicleId)
        {
            // A null identifier yields null, while a missing or unreadable folder yields an empty
            // array. Results are ordered newest first by creation time.
            if (vehicleId == null)
                return null;

            FileInfo[] f = null;
            var dir = Path.Combine(LocalPath, vehicleId);            
            try
            {
                var thisDir = new DirectoryInfo(dir);
                f = thisDir.GetFiles("*.rec");
            }
            catch(Exception) { /* squelch */ }

            if (f != null)
                return f.OrderByDescending((FileInfo fi) => { return fi.CreationTime; }).ToArray();
            return new FileInfo[0];
        }

        public string GetVehicleIdentifier(string filename)
        {
            // Only paths under the recordings root are accepted, and the identifier is the name of
            // the file's parent folder.
            if(!filename.StartsWith(LocalPath))
                throw new ArgumentException();

            var fi = new FileInfo(filename);
            return fi.Directory.Name;
        }

        public string[] GetVehicleIdentifiers()
        {
            // Stays null if the root cannot be read, so callers get null rather than an empty
            // array.
            string[] result= null;
            
            try
            { 
                var dir = new DirectoryInfo(LocalPath);
                result= dir.GetDirectories().Select((DirectoryInfo d) => { return d.Name; }).ToArray();

            }
            catch (Exception) { /* squelch */ }

            return result;
        }

        public Bitmap RenderToBitmap(string filename)
        {
            throw new NotSupportedException();
        }

        public void Print(string filename, IPrintController controller)
        {
            throw new NotSupportedException();
        }
    }
}
