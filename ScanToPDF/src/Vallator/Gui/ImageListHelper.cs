using System;
using System.Collections.Generic;
using System.Drawing;

namespace Vallator.Gui
{
    /// <summary>
    /// Helpers for the lists of images that the resource supplier hands out.
    /// </summary>
    public static class ImageListHelper
    {
        /// <summary>Disposes every image of the list and empties it; a null list is ignored.</summary>
        public static void Dispose(List<Image> images)
        {
            if (images == null)
                return;
            foreach (Image image in images)
            {
                if (image != null)
                    image.Dispose();
            }
            images.Clear();
        }
    }
}
