using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// A class that contains a list of <see cref="PocketImage"/> objects.
	/// </summary>
	public class PocketImageList : System.ComponentModel.Component
	{
		private List<PocketImage> images;

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="PocketImageList"/> class.
		/// </summary>
		public PocketImageList()
		{
			this.InitializeComponent();
			this.images = new List<PocketImage>();
			// The 16x16 default is only stored here. Nothing in this class resizes the images to
			// match it.
			this.ImageSize = new Size(16, 16);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="PocketImageList"/> class.
		/// </summary>
		public PocketImageList(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets the container's disposal dispose this list too.
			// A null container throws here.
			container.Add(this);
			this.InitializeComponent();
			this.images = new List<PocketImage>();
			this.ImageSize = new Size(16, 16);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a <see cref="List{T}"/> of <see cref="PocketImage"/> objects.
		/// </summary>
		public List<PocketImage> Images
		{
			// Returns the live list rather than a copy. Anything added through it is disposed with
			// this component.
			get
			{
				return this.images;
			}
		}

        /// <summary>
        /// Specifies the size of the image to use in each of the <see cref="Images"/> 
        /// </summary>
        public Size ImageSize
        {
            get;
            set;
        }

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Every image in the list is disposed, so the list owns its images. An image
				// shared with another owner becomes unusable after this.
				foreach (PocketImage image in this.images)
				{
					image.Dispose();
				}
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			components = new Container();
		}

		private IContainer components;

		#endregion
    }
}
