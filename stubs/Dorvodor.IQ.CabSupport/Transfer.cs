// Stand-ins for the maker's file copy (XCopy) and HTTP download (WebDownloader) with progress.
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace Dorvodor.IQ.CabSupport
{
    public static class XCopy
    {
        /// <summary>Copies source to destination, reporting progress; any failure throws Win32Exception.</summary>
        public static void Copy(string source, string destination, bool overwrite, bool keepAttributes,
            DownloadProgressChangedEventHandler progress)
        {
            try
            {
                if (!overwrite && File.Exists(destination))
                    throw new IOException("File exists: " + destination);
                using (var input = File.OpenRead(source))
                using (var output = File.Create(destination))
                    Transfer.Run(input, output, input.Length, progress, typeof(XCopy));
                if (keepAttributes)
                    File.SetAttributes(destination, File.GetAttributes(source));
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException))
                    throw;
                throw new Win32Exception(ex.Message);
            }
        }
    }

    public class WebDownloader
    {
        private readonly string url;

        public WebDownloader(string url)
        {
            this.url = url;
        }

        /// <summary>The exception that stopped the last download, or null.</summary>
        public Exception Error { get; private set; }

        /// <summary>Downloads the URL into path; failures are kept in Error rather than thrown.</summary>
        public void Download(string path, DownloadProgressChangedEventHandler progress)
        {
            Error = null;
            try
            {
                var request = WebRequest.Create(url);
                using (var response = request.GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = File.Create(path))
                    Transfer.Run(input, output, response.ContentLength, progress, this);
            }
            catch (Exception ex)
            {
                Error = ex;
            }
        }
    }

    internal static class Transfer
    {
        private const int BufferSize = 32768;

        public static void Run(Stream input, Stream output, long length, DownloadProgressChangedEventHandler progress, object sender)
        {
            byte[] buffer = new byte[BufferSize];
            long done = 0;
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
                done += read;
                if (progress != null)
                    progress(sender, new DownloadProgressChangedEventArgs(done, length));
            }
        }
    }
}
