/*
 * Declares a public class with no fields, properties or methods.
 */
using System.Windows.Forms;


namespace Embedded_FinalTest
{
    public class ProfileSyringeChart
    {

    
    }
}
