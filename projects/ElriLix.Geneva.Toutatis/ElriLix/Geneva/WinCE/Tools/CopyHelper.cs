/*
 * Deep-copies an object by XML-serializing it into a memory stream and reading it back as a new
 * instance.
 */
using System.IO;
using System.Xml.Serialization;

namespace ElriLix.Geneva.WinCE.Tools
{
    public static class CopyHelper
    {
        public static T CopyObject<T>(T oObject)
        {
            // Uses the runtime type, so a derived object is copied in full; a null argument throws
            // at GetType.
            var serializer = new XmlSerializer(oObject.GetType());
            using (var tempStream = new MemoryStream())
            {
                serializer.Serialize(tempStream, oObject);
                // Rewind, or Deserialize would start reading at the end of the written data.
                tempStream.Position = 0;
                return (T)serializer.Deserialize(tempStream);
            }
        }
    }
}
