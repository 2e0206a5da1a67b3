// Stand-in for the maker's Dorvodor.IQ.AlphaControls.AlphaImageList: a component holding
// AlphaImages and a nominal ImageSize that callers lay out with (same shape as the tree's
// PocketImageList). The list owns its images and disposes them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Dorvodor.IQ.AlphaControls
{
    public class AlphaImageList : Component
    {
        private readonly List<AlphaImage> images = new List<AlphaImage>();

        public AlphaImageList()
        {
            this.ImageSize = new Size(16, 16);
        }

        public AlphaImageList(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public List<AlphaImage> Images
        {
            get { return this.images; }
        }

        public Size ImageSize { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (AlphaImage image in this.images)
                {
                    image.Dispose();
                }

                this.images.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
