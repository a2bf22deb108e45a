/*
 * Possible outcomes of a test: passed, failed or canceled.
 */
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    public enum TestStatus
    {
        Passed,
        Failed,
        Canceled
    }
}
