/*
 * Generic XML persistence built on XmlSerializer that logs failures through Utility.LogInfo
 * instead of throwing them.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.TOFEngine
{
  public static class IOFileManager
  {
    public static void SerializeToXML<T>(T obj,string filePath)
    {
      try
      {
        // The serializer is built from the runtime type, so a derived object is written with its
        // own members. The empty namespace list keeps the default xsi and xsd declarations off the
        // root element.
        XmlSerializer serializer = new XmlSerializer(obj.GetType());
        using TextWriter textWriter = new StreamWriter(filePath);
        serializer.Serialize(textWriter, obj, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
        textWriter.Close();
      }
      catch(Exception e)
      {
        Utility.LogInfo(e.ToString());
      }
    }

    public static T DeserializeToObject<T>(string filePath) where T : new()
    {
      // Value types start from default(T) and reference types from new T(), and the same choice is
      // returned after a logged failure.
      T obj = default(T) != null ? default(T) : new T();
      try
      {
        
        XmlSerializer serializer = new XmlSerializer(obj.GetType());
        using (XmlReader reader = XmlReader.Create(filePath))
        {
          obj = (T)serializer.Deserialize(reader);
          reader.Close();
        }
        return obj;
      }
      catch(Exception e)
      {
        Utility.LogInfo(e.ToString());
        return default(T) != null ? default(T) : new T();
      }
    }

  }
}
