using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Image with an alpha channel, loaded from an embedded PNG and drawn scaled into a
	/// rectangle. (On the device the imaging COM interfaces of IBitmapImage.cs drew it; here GDI+
	/// keeps the alpha channel itself.)
	/// </summary>
	public class PocketImage : IDisposable
	{
		private Bitmap bitmap;

		public PocketImage(Stream stream)
		{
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
		/// Loads the embedded file by its manifest name, looked up in the calling assembly first,
		/// then in this one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PocketImage CreateFromResource(string resourceName)
		{
			Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName)
				?? typeof(PocketImage).Assembly.GetManifestResourceStream(resourceName);
			if (stream == null)
				throw new ArgumentException("Resource not found: " + resourceName, "resourceName");

			using (stream)
			{
				return new PocketImage(stream);
			}
		}

		public void Draw(Graphics graphics, Rectangle destination)
		{
			graphics.DrawImage(this.bitmap, destination, new Rectangle(0, 0, this.bitmap.Width, this.bitmap.Height), GraphicsUnit.Pixel);
		}

		public void Dispose()
		{
			if (this.bitmap != null)
			{
				this.bitmap.Dispose();
				this.bitmap = null;
			}
		}
	}
}
