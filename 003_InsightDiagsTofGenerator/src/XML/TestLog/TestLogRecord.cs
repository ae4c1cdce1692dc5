/*
 * Maps a testLogRecord XML element, its attributes and an optional nested testCompletion element
 * onto properties for XmlSerializer, and converts the free-form test time text into seconds.
 */
using System;

namespace InsightDiagsTofGenerator.XML.TestLog
{
 using System.Xml.Serialization;

 [Serializable]
 [XmlRoot("testLogRecord", Namespace = "")]
 public class TestLogRecord
 {
  [XmlAttribute("component")]
  public string Component { get; set; }

  [XmlAttribute("device")]
  public string Device { get; set; }

  [XmlAttribute("test")]
  public string Test { get; set; }

  [XmlAttribute("testCaption")]
  public string TestCaption { get; set; }

  [XmlAttribute("testTime")]
  public string TestTime { get; set; }

  [XmlAttribute("passedCount")]
  public uint PassedCount { get; set; }

  [XmlAttribute("failedCount")]
  public uint FailedCount { get; set; }

  [XmlElement("testCompletion")]
  public TestCompletion TestCompletion { get; set; }
  
  /// <summary>
  /// Empty-string defaults keep attributes missing from the XML non-null, so TestTimeInSeconds can
  /// call Contains safely; TestCompletion stays null when its element is absent.
  /// </summary>
  public TestLogRecord()
  {
   Component = string.Empty;
   Device = string.Empty;
   Test = string.Empty;
   TestCaption = string.Empty;
   TestTime = string.Empty;
   PassedCount = 0;
   FailedCount = 0;
  }

  /// <summary>
  /// "1500 ms" gives 1.5 and "00:01:30" gives 90; text containing '&lt;' or matching no form gives
  /// 0.
  /// </summary>
  public double TestTimeInSeconds
  {
   get
   {
    try
    {
     // if it contains '<', dump it
     if (TestTime.Contains("<"))
      return 0;

     // if it contains 'ms', then it's measured in ms, convert
     if (TestTime.Contains(" ms"))
      return Convert.ToDouble(TestTime.Replace(" ms", ""))/1000;

     // if it contains ':', then it's a TimeSpan, convert
     if (TestTime.Contains(":"))
     {
      var t = TimeSpan.Parse(TestTime);

      return t.TotalSeconds;
     }
    }
    catch
    {
     // A parse failure is logged and falls through to return 0 rather than throwing.
     Console.WriteLine(string.Format("Error converting {0} to double value.", TestTime));
    }

    return 0;
   }
  }
 }
}
