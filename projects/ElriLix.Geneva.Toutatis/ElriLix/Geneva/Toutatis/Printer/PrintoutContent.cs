using System.Collections.Generic;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// The parts of a printout, printed in this order: header name, header content, description,
    /// curves and final result.
    /// </summary>
    public class PrintoutContent
    {
        public PrintoutContent()
        {
            HeaderName = new List<PrintDataContent>();
            HeaderContent = new List<PrintDataContent>();
            Description = new List<PrintDataContent>();
            CurvePath = new List<PrintDataContent>();
            FinalResult = new List<PrintDataContent>();
        }

        public List<PrintDataContent> HeaderName { get; private set; }

        public List<PrintDataContent> HeaderContent { get; private set; }

        public List<PrintDataContent> Description { get; private set; }

        public List<PrintDataContent> CurvePath { get; private set; }

        public List<PrintDataContent> FinalResult { get; private set; }

        /// <summary>
        /// Empties every part, so that the next printout starts anew.
        /// </summary>
        public void Clear()
        {
            HeaderName.Clear();
            HeaderContent.Clear();
            Description.Clear();
            CurvePath.Clear();
            FinalResult.Clear();
        }
    }
}
