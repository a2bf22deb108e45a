/*
 * Three flags telling which pumps are installed: two numbered ones and an external one.
 */
namespace ElriLix.Geneva.Common.Data
{
    public class PumpsParameters
    {
        public bool NumberOneInstalled { get; set; }
        public bool NumberTwoInstalled { get; set; }
        public bool ExternalInstalled { get; set; }
    }
}
