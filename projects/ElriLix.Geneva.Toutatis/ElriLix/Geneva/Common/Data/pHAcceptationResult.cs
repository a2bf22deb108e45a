/*
 * Reports pH and temperature acceptance, with setters internal to the assembly.
 */
namespace ElriLix.Geneva.Common.Data
{
  public class pHAcceptationResult
	{
    public bool IspHAcceptable { get; internal set; }
    public bool IsTemperatureInRange { get; internal set; }
	}
}
