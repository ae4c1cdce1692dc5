/*
 * Header block of the TOF output, serialized as child elements named by the XmlElement attributes;
 * the ProductId property is written as ProductID. A default constructor starts every field as an
 * empty string, and a copy constructor duplicates another header field by field.
 */
using System.Xml.Serialization;

namespace InsightDiagsTofGenerator.TOFEngine
{
  public class Header
  {
    private string _sFileId;
    [XmlElement("FileID")]
    public string FileID { get { return _sFileId; } set { _sFileId = value; } }

    private string _sTestDate;
    [XmlElement("TestDate")]
    public string TestDate { get { return _sTestDate; } set { _sTestDate = value; } }

    private string _sVfdmSchemaVersion;
    [XmlElement("VFDMSchemaVersion")]
    public string VFDMSchemaVersion { get { return _sVfdmSchemaVersion; } set { _sVfdmSchemaVersion = value; } }

    private string _sTemplateVersionMain;
    [XmlElement("TemplateVersionMain")]
    public string TemplateVersionMain { get { return _sTemplateVersionMain; } set { _sTemplateVersionMain = value; } }

    private string _sTemplateVersionDev;
    [XmlElement("TemplateVersionDev")]
    public string TemplateVersionDev { get { return _sTemplateVersionDev; } set { _sTemplateVersionDev = value; } }

    private string _sSerialNumber;
    [XmlElement("SerialNumber")]
    public string SerialNumber { get { return _sSerialNumber; } set { _sSerialNumber = value; } }

    private string _sProductId;
    [XmlElement("ProductID")]
    public string ProductId { get { return _sProductId; } set { _sProductId = value; } }

    /// <summary>
    /// Empty strings instead of nulls make XmlSerializer emit each element, empty if need be,
    /// rather than leave it out, so a header nobody fills in still carries all seven elements.
    /// </summary>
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

    /// <summary>
    /// All seven values are copied, and since strings are immutable, later changes to either header
    /// leave the other untouched.
    /// </summary>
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

}
