/*
 * Builds and parses text messages of the form "header::payload", where the header is an
 * ExternalCommandType description and the payload is XML. The one-argument BuildMessage sends only
 * the header. The generic BuildMessage serializes an object as UTF-8 XML and puts the header in
 * front of it. GetCommandType maps the text before the first "::" back to the enum, and GetObject
 * deserializes the text after it. Callers must pass GetObject the same T that was used when the
 * message was built.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    public static class ExternalCommandParser
    {
        private const string HeaderSeparator = "::";

        public static string BuildMessage(ExternalCommandType type)
        {
            return type.GetDescription();
        }

        public static string BuildMessage<T>(ExternalCommandType type, object o)
        {
            var serializer = new XmlSerializer(typeof(T));
            var ms = new MemoryStream();
            serializer.Serialize(ms, o);
            var data = ms.ToArray();
            // Turns the serialized bytes back into a string so that the header can be joined to it
            // as text.
            var s = Encoding.UTF8.GetString(data, 0, data.Length);
            return AddHeader(type.GetDescription(), s);
        }

        public static ExternalCommandType GetCommandType(string command)
        {
            // Any header that does not match a description falls back to Undefined, as does a null
            // result.
            Enum type = EnumHelper.ParseDescription(ExternalCommandType.Undefined, GetHeader(command));
            if (type != null)
            {
                return (ExternalCommandType)type;
            }

            return ExternalCommandType.Undefined;
        }

        public static T GetObject<T>(string command)
        {
            try
            {
                var data = Encoding.UTF8.GetBytes(RemoveHeader(command));
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(new MemoryStream(data));
            }
            catch (Exception)
            {
                // Malformed XML or a mismatched T gives default(T) rather than an exception, which
                // is null for reference types.
                return default(T);
            }
        }

        private static string GetHeader(string command)
        {
            int i = command.IndexOf(HeaderSeparator, StringComparison.InvariantCulture);
            if (i != -1)
            {
                return command.Substring(0, i);
            }
            // With no separator, the whole message is taken as the header, so the bare output of
            // BuildMessage(type) still parses.
            return command;
        }

        private static string AddHeader(string header, string data)
        {
            // An empty header gets no separator, so the message is just the data.
            return string.Format(@"{0}{1}{2}", header, header == string.Empty ? string.Empty : HeaderSeparator, data);
        }

        private static string RemoveHeader(string message)
        {
            int i = message.IndexOf(HeaderSeparator, StringComparison.InvariantCulture);
            if (i != -1)
            {
                // Only the first separator counts: "A::<x>a::b</x>" yields "<x>a::b</x>", so the
                // payload may itself contain "::".
                return message.Substring(i + HeaderSeparator.Length);
            }

            return message;
        }
    }
}
