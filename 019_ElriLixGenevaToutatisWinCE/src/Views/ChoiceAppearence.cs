namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum ChoiceAppearence
    {
        Selectable,
        Disabled,
        Highlighted
    }
}
