/*
 * Generic XML persistence: ReadFrom deserializes a file into a T through XmlSerializer, and
 * WriteTo serializes an object to a file, replacing any existing content; errors from either are
 * rethrown to the caller.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace InsightDiagsTofGenerator
{
    public static class XMLReaderAndWriter
    {

        public static T ReadFrom<T>(string filename)
        where T : new()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamReader filereader = new StreamReader(filename))
                using (XmlReader xmlReader = XmlReader.Create(filereader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                throw;
            }
        }

        public static void WriteTo<T>(T Obj, string filename)
        {
            try
            {
                XmlSerializer xsSave = new XmlSerializer(typeof(T));
                using (StreamWriter streamWriter = new StreamWriter(filename))
                {
                    xsSave.Serialize(streamWriter, Obj);
                }

            }
            catch
            {
                throw;
            }
        }
    }
}
