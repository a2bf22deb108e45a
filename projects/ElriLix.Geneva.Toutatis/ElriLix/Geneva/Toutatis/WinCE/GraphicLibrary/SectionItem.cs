/*
 * Wraps an EditPropertySection: Title passes through to it, while Image maps an enum value onto a
 * named library button image.
 */
using Toutatis.LibImage;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Represents a single section in an edit property control.
    /// </summary>
    public class SectionItem
    {
        ToutatisImage _image;

        public SectionItem()
        {
            FieldItems = new ItemsCollection<FieldItem>();
            Section = new EditPropertySection();
        }

        internal EditPropertySection Section { get; private set; }
        public ToutatisImage Image
        {
            get { return _image; }
            set
            {
                // Equal values skip the lookup.
                if (_image == value) return;
                if (value != ToutatisImage.None)
                {
                    // A value named X looks up the key Images.Buttons.X.
                    string key = "Images.Buttons." + value.ToString();
                    if (LibraryImageManager.ImageManager.ContainsImage(key))
                    {
                        Section.SectionImage = LibraryImageManager.GetImage(key);
                        _image = value;
                        return;
                    }
                }
                // Reached for None or for a missing key, so Image falls back to None rather than
                // naming a picture that is not shown.
                Section.SectionImage = null;
                _image = ToutatisImage.None;
            }
        }
        public string Title { get { return Section.Title; } set { Section.Title = value; } }
        public ItemsCollection<FieldItem> FieldItems { get; private set; }

        /// <summary>
        /// Found by name under the Windows Forms designer convention, so None is not serialized and
        /// resetting restores it.
        /// </summary>
        private bool ShouldSerializeImage()
        {
            return (Image != ToutatisImage.None);
        }

        private void ResetImage()
        {
            this.Image = ToutatisImage.None;
        }
    }
}
