/*
 * Round-trips objects of type T to and from XML files with XmlSerializer. Each call builds its own
 * serializer, disposes its stream and lets errors propagate.
 */
using System.IO;
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator {
    public static class XMLReaderAndWriter {
        #region Static Methods

        /// <summary>
        /// Malformed XML surfaces as InvalidOperationException from Deserialize.
        /// </summary>
        public static T ReadFrom<T>(string filename) where T : new() {
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using(StreamReader reader = new StreamReader(filename)) {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// StreamWriter overwrites any existing file and writes UTF-8.
        /// </summary>
        public static void WriteTo<T>(T Obj, string filename) {
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using(StreamWriter writer = new StreamWriter(filename)) {
                    serializer.Serialize(writer, Obj);
                }
            }
            catch {
                throw;
            }
        }
        #endregion
    }
}
