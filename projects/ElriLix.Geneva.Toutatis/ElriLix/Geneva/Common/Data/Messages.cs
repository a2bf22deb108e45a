/*
 * Holds an error text and an information text, each with a flag that its setter recomputes.
 * Assigning null or an empty string clears the flag, and any other text sets it.
 */
namespace ElriLix.Geneva.Common.Data
{
  public class Messages
  {
    private string _error;
    private string _info;

    public bool HasError { get; private set; }
    public bool HasInformation { get; private set; }

    public string Error
    {
      get { return _error; }
      set
      {
        _error = value;
        HasError = !string.IsNullOrEmpty(value);
      }
    }

    public string Information
    {
      get { return _info; }
      set
      {
        _info = value;
        HasInformation = !string.IsNullOrEmpty(value);
      }
    }
  }
}
