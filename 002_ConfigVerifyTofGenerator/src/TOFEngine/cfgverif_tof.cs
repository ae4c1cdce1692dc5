/*
 * Defines the XML shape of a test output file, along with generic helpers to write and read such
 * files with XmlSerializer. TestResults is the root: one Header followed by repeated Test
 * elements. Each Test nests Information, Parameters, Results and RawData, whose lists hold
 * name/value Parameter items under varying element names. Most constructors set strings to empty
 * and lists to new lists, so those members serialize as present but empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator.TOFEngine
{
    #region==> TOF_Generator/Headers/TOFEngineHeader.h *legacy class
    /// <summary>
    /// Header values start empty, so every element is written even for a blank header. The copy
    /// constructor copies each string, and because strings are immutable the copy is independent.
    /// </summary>
    public class Header
    {
        [XmlElement("FileID")]
        public string FileID { get; set; }

        [XmlElement("TestDate")]
        public string TestDate { get; set; }

        [XmlElement("VFDMSchemaVersion")]
        public string VFDMSchemaVersion { get; set; }

        [XmlElement("TemplateVersionMain")]
        public string TemplateVersionMain { get; set; }

        [XmlElement("TemplateVersionDev")]
        public string TemplateVersionDev { get; set; }

        [XmlElement("SerialNumber")]
        public string SerialNumber { get; set; }

        [XmlElement("ProductID")]
        public string ProductId { get; set; }

        public Header()
        {
            FileID = string.Empty;
            TestDate = string.Empty;
            VFDMSchemaVersion = string.Empty;
            TemplateVersionMain = string.Empty;
            TemplateVersionDev = string.Empty;
            SerialNumber = string.Empty;
            ProductId = string.Empty;
        }

        public Header(Header header)
        {
            FileID = header.FileID;
            TestDate = header.TestDate;
            VFDMSchemaVersion = header.VFDMSchemaVersion;
            TemplateVersionMain = header.TemplateVersionMain;
            TemplateVersionDev = header.TemplateVersionDev;
            SerialNumber = header.SerialNumber;
            ProductId = header.ProductId;
        }
    }
    #endregion

    #region==> TOF_Generator/Information/TOFEngineInformation.h
    /// <summary>
    /// Each list item is written as a repeated AdditionalInformation or TableInformation element
    /// directly under Information, with no wrapper element.
    /// </summary>
    [Serializable()]
    public class Information
    {
        [XmlAttribute("TestID")]
        public string TestID { get; set; }

        [XmlElement("AdditionalInformation")]
        public List<Parameter> AdditionalInfoList { get; set; }

        [XmlElement("TableInformation")]
        public List<TableData> TableInfoList { get; set; }

        public Information()
        {
            TestID = string.Empty;
            AdditionalInfoList = new List<Parameter>();
            TableInfoList = new List<TableData>();
        }

        /// <summary>
        /// Shares the source's lists, so adding an item through either object changes both.
        /// </summary>
        public Information(Information information)
        {
            TestID = information.TestID;
            AdditionalInfoList = information.AdditionalInfoList;
            TableInfoList = information.TableInfoList;
        }
    }
    #endregion

    #region==> TOF_Generator/Utility/XMLLogFileManager.h
    public static class IOFileManager
    {
        /// <summary>
        /// The serializer is built from the runtime type of obj, not from T, and the empty
        /// namespace set keeps xmlns declarations off the root. Any failure, including a bad path,
        /// is logged and swallowed, so the caller gets no signal.
        /// </summary>
        public static void SerializeToXML<T>(T obj, string filePath)
        {
            try
            {
                System.Xml.Serialization.XmlSerializer SerializeObject =
                        new System.Xml.Serialization.XmlSerializer(obj.GetType());
                using System.IO.TextWriter writer = new System.IO.StreamWriter(filePath);
                SerializeObject.Serialize(writer, obj,
                   new System.Xml.Serialization.XmlSerializerNamespaces(
                      new[] { System.Xml.XmlQualifiedName.Empty }));
                writer.Close();
            }
            catch (Exception e)
            {
                Utility.LogInfo(e.ToString());
            }
        }

        public static T DeserializeToObject<T>(string filePath) where T : new()
        {
            try
            {
                // default(T) is non-null only for value types; for reference types a new T is made
                // just so GetType has an instance.
                T obj = default(T) != null ? default(T) : new T();
                System.Xml.Serialization.XmlSerializer DeserializeObject = new System.Xml.Serialization.XmlSerializer(obj.GetType());

                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filePath))
                {
                    obj = (T)DeserializeObject.Deserialize(reader);
                    reader.Close();
                }
                return obj;
            }
            catch (Exception e)
            {
                Utility.LogInfo(e.ToString());
                // A failed read returns a fresh T, which callers cannot tell apart from a document
                // holding no data.
                return new T();
            }
        }
    }
    #endregion

    #region==> TOF_Generator/Parameters/TOFEngineParameters.h
    /// <summary>
    /// Items appear as repeated Parameter elements inside the Parameters element; the copy
    /// constructor shares the list rather than copying it.
    /// </summary>
    public class Parameters
    {
        [XmlElement("Parameter")]
        public List<Parameter> ParameterList { get; set; }
        public Parameters()
        {
            ParameterList = new List<Parameter>();
        }

        public Parameters(Parameters parameters)
        {
            ParameterList = parameters.ParameterList;
        }
    }
    #endregion

    #region==> TOF_Generator/RawData/RawDataRD/TOFEngineRD.cpp
    /// <summary>
    /// Items appear as repeated RD elements; the copy constructor shares the list rather than
    /// copying it.
    /// </summary>
    public class RE
    {
        [XmlElement("RD")]
        public List<Parameter> RDInfo { get; set; }
        public RE()
        {
            RDInfo = new List<Parameter>();
        }

        public RE(RE rdInfo)
        {
            RDInfo = rdInfo.RDInfo;
        }
    }
    #endregion

    #region==> Results file
    /// <summary>
    /// Name becomes an attribute and Value the element text: for example, Name "Mode" and Value "2"
    /// give &lt;Parameter name="Mode"&gt;2&lt;/Parameter&gt;. XmlRoot only applies when a Parameter
    /// is serialized alone; inside lists, the owner's XmlElement name (AdditionalInformation,
    /// DataItem, RD, AdditionalResult) is used. With no constructor both properties start null, and
    /// a null Name leaves the attribute out.
    /// </summary>
    [XmlRoot("Parameter")]
    public class Parameter
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// Named by Information as its table list type; a configuration verification run writes no
    /// tables.
    /// </summary>
    public class TableData
    {
    }

    /// <summary>
    /// All four attributes start empty, so they are written even when never set.
    /// </summary>
    public class Results
    {
        [XmlAttribute("TestTime")]
        public string TestTime { get; set; }

        [XmlAttribute("TimeToFail")]
        public string TimeToFail { get; set; }

        [XmlAttribute("ErrorCode")]
        public string ErrorCode { get; set; }

        [XmlAttribute("ErrorDesc")]
        public string ErrorDesc { get; set; }

        [XmlElement("AdditionalResult")]
        public List<Parameter> AdditionalResultList { get; set; }

        public Results()
        {
            TestTime = string.Empty;
            TimeToFail = string.Empty;
            ErrorCode = string.Empty;
            ErrorDesc = string.Empty;
            AdditionalResultList = new List<Parameter>();
        }
    }

    public class RawData
    {
        [XmlElement("DataItem")]
        public List<Parameter> RawDataParameters { get; set; }

        public RawData()
        {
            RawDataParameters = new List<Parameter>();
        }
    }

    /// <summary>
    /// There is no constructor, so each part stays null until assigned, and XmlSerializer writes
    /// nothing for a null part.
    /// </summary>
    public class Test
    {
        [XmlElement("Information")]
        public Information Information { get; set; }

        [XmlElement("Parameters")]
        public Parameters Parameters { get; set; }

        [XmlElement("Results")]
        public Results Results { get; set; }

        [XmlElement("RawData")]
        public RawData RawData { get; set; }
    }

    [XmlRoot("TestResults")]
    public class TestResults
    {
        /// <summary>
        /// Left null by the constructor; Program assigns it before reading FileID.
        /// </summary>
        [XmlElement("Header")]
        public Header xmlHeader { get; set; }

        /// <summary>
        /// Tests are written as repeated Test elements directly under TestResults.
        /// </summary>
        [XmlElement("Test")]
        public List<Test> TestList { get; set; }

        public TestResults()
        {
            TestList = new List<Test>();
        }
    }
    #endregion
}
