// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// The node icons of a project: an image list and the icon handles made from it.
    /// </summary>
    public class ImageHandler : IDisposable
    {
        private ImageList imageList;
        private IntPtr[] iconHandles;

        public ImageHandler()
            : this(new ImageList())
        {
        }

        public ImageHandler(ImageList imageList)
        {
            this.imageList = imageList;
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                Close();
                imageList = value;
            }
        }

        public void AddImage(Image image)
        {
            Close();
            imageList.Images.Add(image);
        }

        /// <summary>
        /// Icon handle of the image at the index (made once, kept until Close); IntPtr.Zero when
        /// the list has no such image.
        /// </summary>
        public IntPtr GetIconHandle(int iconIndex)
        {
            if (imageList == null || iconIndex < 0 || iconIndex >= imageList.Images.Count)
                return IntPtr.Zero;
            if (iconHandles == null)
                iconHandles = new IntPtr[imageList.Images.Count];
            if (iconHandles[iconIndex] == IntPtr.Zero)
            {
                Bitmap bitmap = imageList.Images[iconIndex] as Bitmap;
                if (bitmap != null)
                    iconHandles[iconIndex] = bitmap.GetHicon();
            }
            return iconHandles[iconIndex];
        }

        /// <summary>
        /// Frees the icon handles made so far.
        /// </summary>
        public void Close()
        {
            if (iconHandles == null)
                return;
            foreach (IntPtr handle in iconHandles)
            {
                if (handle != IntPtr.Zero)
                    NativeMethods.DestroyIcon(handle);
            }
            iconHandles = null;
        }

        public void Dispose()
        {
            Close();
            if (imageList != null)
                imageList.Dispose();
        }
    }
}
