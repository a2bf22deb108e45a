/*
 * Stores numeric inputs keyed by application, method and value name, joined with dots into a
 * single dictionary key. Reading a key that was never set returns NaN instead of throwing.
 */
using System.Collections.Generic;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class InputValueProvider
    {
        private readonly Dictionary<string, double> _values;

        public InputValueProvider()
        {
            _values = new Dictionary<string, double>();
        }

        public void SetValue(string applicationName, string methodName, string name, double value)
        {
            // Application "A", method "M" and value "V" produce the key "A.M.V"; a null part
            // becomes an empty segment, as with "A..V".
            var key = BuildKey(applicationName, methodName, name);
            // Adds a new key or overwrites an existing one, so the last write wins.
            if (_values.ContainsKey(key))
            {
                _values[key] = value;
            }
            else
            {
                _values.Add(key,value);
            }


        }

        public double GetValue(string applicationName, string methodName, string valueName)
        {
            var key = BuildKey(applicationName, methodName, valueName);
            return !_values.ContainsKey(key) ? double.NaN : _values[key];
        }

        private static string BuildKey(string applicationName, string methodName, string valueName)
        {
            return applicationName + "." + methodName + "." + valueName;
        }
    }
}
