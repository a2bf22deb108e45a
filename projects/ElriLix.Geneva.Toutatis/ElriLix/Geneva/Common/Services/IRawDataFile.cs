/*
 * Single-method contract that accepts a command string to write.
 */
namespace ElriLix.Geneva.Common.Services
{
    public interface IRawDataFile
    {                  
        void Write(string command);
    }
}
