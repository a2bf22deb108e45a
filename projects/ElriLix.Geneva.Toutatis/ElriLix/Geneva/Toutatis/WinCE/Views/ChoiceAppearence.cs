/*
 * Only three distinct values exist. Selectable is 0 and the default, with eight aliases. Disabled
 * is 1, with four aliases. Highlighted is 2. A switch can therefore hold only these three cases.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum ChoiceAppearence
    {
        Selectable,
        All = Selectable,
        Available = Selectable,
        ColorRIS = Selectable,
        Default = Selectable,
        Enabled = Selectable,
        Normal = Selectable,
        Standard = Selectable,
        WithoutArrows = Selectable,
        Disabled,
        NotAvailable = Disabled,
        Orange = Disabled,
        Red = Disabled,
        ToDisable = Disabled,
        Highlighted,
    }
}
