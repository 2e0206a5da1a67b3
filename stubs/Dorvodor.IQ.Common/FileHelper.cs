// Stand-in for Dorvodor.IQ.Common.FileHelper (the maker's utility library).
using System.IO;

namespace Dorvodor.IQ.Common
{
    public static class FileHelper
    {
        /// <summary>Deletes a file, read-only or not. A missing file is no error.</summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                SetReadonlyFlag(path, false);
                File.Delete(path);
            }
        }

        public static void SetReadonlyFlag(string path, bool readOnly)
        {
            if (!File.Exists(path))
            {
                return;
            }

            FileAttributes attributes = File.GetAttributes(path);
            attributes = readOnly ? (attributes | FileAttributes.ReadOnly) : (attributes & ~FileAttributes.ReadOnly);
            File.SetAttributes(path, attributes);
        }
    }
}
