/*
 * One entry of a ListBox or CheckBoxList: its identifier, its displayed name, whether it can be
 * chosen and, for check boxes, whether it starts checked.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Represents an item of a list control.
    /// </summary>
    public class ListItems
    {
        /// <summary>
        /// Gets or sets the identifier of the item.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the displayed name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item can be chosen.
        /// </summary>
        public bool EnableItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item starts checked.
        /// </summary>
        public bool InitialCheckedState { get; set; }
    }
}
