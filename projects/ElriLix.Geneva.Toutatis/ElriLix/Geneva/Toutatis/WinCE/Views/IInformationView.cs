/*
 * Contract for a text information page. The page is built by successive Add calls, each title,
 * pair or value tagged with a level, and is then shown by DisplayInformation.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IInformationView : IView {
        void AddTitle( string title );
        void AddTitle( int level, string title );
        void AddPairs( int level, string title, string value );
        void AddPairsWithWarning( int level, string title, string value, string warning );
        void AddValue( int level, string value );
        void AddNewLine();
        void DisplayInformation();
        bool IsScrollable { get; }
    }
}
