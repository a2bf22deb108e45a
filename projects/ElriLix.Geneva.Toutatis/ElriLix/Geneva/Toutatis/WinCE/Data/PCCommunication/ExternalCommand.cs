/*
 * Pairs a command type with an optional parameter object, both fixed at construction. ToString
 * prints only the type when the parameter is null, and otherwise "Type. Parameter=value" formatted
 * with the invariant culture.
 */
using System;


namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    public class ExternalCommand
    {
        public ExternalCommand(ExternalCommandType type, object parameter)
        {
            this.Type = type;
            this.Parameter = parameter;
        }

        public ExternalCommandType Type { get; private set; } 
        public object Parameter { get; private set; }

        public override string ToString()
        {
            string result = (Parameter == null) 
                                 ? Type.ToString()
                                 : string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                                 "{0}. Parameter={1}", Type, Parameter);
            return result;
        }
    }
}
