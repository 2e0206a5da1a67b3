// Stand-in for the maker's Dorvodor.IQ.AlphaControls.AlphaImage: a PNG with per-pixel alpha,
// held as a GDI+ Bitmap (GDI+ blends the alpha when it draws).
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Dorvodor.IQ.AlphaControls
{
    public class AlphaImage : IDisposable
    {
        private Bitmap bitmap;

        public AlphaImage(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            this.bitmap = new Bitmap(image);
        }

        public AlphaImage(Stream stream)
        {
            // The copy lets the stream be closed after loading.
            using (Image image = Image.FromStream(stream))
            {
                this.bitmap = new Bitmap(image);
            }
        }

        public int Width
        {
            get { return this.bitmap.Width; }
        }

        public int Height
        {
            get { return this.bitmap.Height; }
        }

        /// <summary>
        /// The image as a GDI+ bitmap (null after Dispose).
        /// </summary>
        public Bitmap Bitmap
        {
            get { return this.bitmap; }
        }

        /// <summary>
        /// Loads an embedded PNG by its full manifest name. The calling assembly is searched first,
        /// then every loaded assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AlphaImage CreateFromResource(string resourceName)
        {
            Stream stream = OpenResource(Assembly.GetCallingAssembly(), resourceName);
            if (stream == null)
            {
                throw new ArgumentException("Resource not found: " + resourceName, "resourceName");
            }

            using (stream)
            {
                return new AlphaImage(stream);
            }
        }

        internal static Stream OpenResource(Assembly first, string resourceName)
        {
            Stream stream = first.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                return stream;
            }

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }

                stream = assembly.GetManifestResourceStream(resourceName);
                if (stream != null)
                {
                    return stream;
                }
            }

            return null;
        }

        /// <summary>
        /// Draws the whole image scaled into the destination rectangle.
        /// </summary>
        public void Draw(Graphics g, Rectangle destination)
        {
            if (this.bitmap == null)
            {
                throw new ObjectDisposedException("AlphaImage");
            }

            g.DrawImage(this.bitmap, destination, new Rectangle(0, 0, this.bitmap.Width, this.bitmap.Height), GraphicsUnit.Pixel);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.bitmap != null)
            {
                this.bitmap.Dispose();
                this.bitmap = null;
            }
        }
    }
}
