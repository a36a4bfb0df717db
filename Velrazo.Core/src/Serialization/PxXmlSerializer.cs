using System.IO;
using System.Xml.Serialization;

namespace Velrazo.Core.Serialization
{
    /// <summary>
    /// Writes an object of type T to an XML file and reads it back.
    /// </summary>
    public class PxXmlSerializer<T>
    {
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        public void Serialize(T data, string filename)
        {
            using (StreamWriter writer = new StreamWriter(filename))
                _serializer.Serialize(writer, data);
        }

        public T Deserialize(string filename)
        {
            using (StreamReader reader = new StreamReader(filename))
                return (T)_serializer.Deserialize(reader);
        }
    }
}
