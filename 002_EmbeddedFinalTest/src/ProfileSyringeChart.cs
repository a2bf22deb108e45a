/*
 * Declares a public class with no fields, properties or methods.
 */
using System.Windows.Forms;
using Renvaren.CompactChart;


namespace Embedded_FinalTest
{
    public class ProfileSyringeChart
    {

    
    }
}
