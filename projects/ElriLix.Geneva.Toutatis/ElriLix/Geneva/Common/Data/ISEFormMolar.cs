/*
 * Pairs a name with a weight, as plain data with no checks.
 */
namespace ElriLix.Geneva.Common.Data
{
    public class ISEFormMolar
    {
        public string Name { get; set; }
        public double Weight { get; set; }
    }
}
