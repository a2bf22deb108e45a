/*
 * Holds a concentration form, a numeric value and a unit text as plain data.
 */
namespace ElriLix.Geneva.Common.Data
{
    public class ISESoldStandard
    {
        public string ConcentrationForm { get; set; }
        public double Value { get; set; }
        public string Units { get; set; }
    }
}
