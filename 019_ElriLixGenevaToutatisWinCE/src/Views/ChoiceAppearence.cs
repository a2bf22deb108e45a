namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum ChoiceAppearence
    {
        Selectable,
        Disabled,
        Highlighted,
        All,
        Available,
        ColorRIS,
        Default,
        Enabled,
        Normal,
        NotAvailable,
        Orange,
        Red,
        Standard,
        ToDisable,
        WithoutArrows
    }
}
