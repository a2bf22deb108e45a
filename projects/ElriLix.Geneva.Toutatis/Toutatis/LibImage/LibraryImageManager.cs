/*
 * The library of named images of the instrument's screens ("Images.Menus.<name>",
 * "Images.Icons.<name>", "Images.Buttons.<name>"). No image files come with the code, so every
 * image is a blank placeholder: a transparent bitmap made once per name and shared.
 */
namespace Toutatis.LibImage
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Gives the named images of the screens.
    /// </summary>
    public sealed class LibraryImageManager
    {
        private const string ImagePrefix = "Images.";
        private const int PlaceholderSize = 32;

        private static readonly LibraryImageManager Instance = new LibraryImageManager();

        private readonly Dictionary<string, Image> _images = new Dictionary<string, Image>();

        private LibraryImageManager()
        {
        }

        /// <summary>
        /// Gets the image manager.
        /// </summary>
        public static LibraryImageManager ImageManager
        {
            get { return Instance; }
        }

        /// <summary>
        /// Tells whether the library holds an image of this name.
        /// </summary>
        public bool ContainsImage(string name)
        {
            return name != null && name.StartsWith(ImagePrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Gets the image of this name, or null when the library holds none.
        /// </summary>
        public static Image GetImage(string name)
        {
            if (!Instance.ContainsImage(name))
            {
                return null;
            }

            lock (Instance._images)
            {
                Image image;
                if (!Instance._images.TryGetValue(name, out image))
                {
                    image = new Bitmap(PlaceholderSize, PlaceholderSize);
                    Instance._images.Add(name, image);
                }

                return image;
            }
        }
    }
}
