/*
 * Base choice list: each choice is added with an id, optionally with an appearance, under a
 * selection message and a warning message.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISelectionView : IView {
        string WarningMessage { set; }
        string SelectionMessage { set; }
        void AddChoice(int choiceId, string choice);
        void AddChoice(int choiceId, string choice, ChoiceAppearence appearance);
    }
}
