namespace InsightDiagsTofGenerator.XML.TestLog
{
 using System;
 using System.Xml.Serialization;

 [Serializable]
 [XmlRoot("testCompletion", Namespace = "")]
 public class TestCompletion
 {
  [XmlAttribute("completionTime")]
  public string CompletionTime { get; set; }

  [XmlAttribute("result")]
  public string Result { get; set; }

  [XmlAttribute("testTime")]
  public string TestTime { get; set; }

  public TestCompletion()
  {
   CompletionTime = string.Empty;
   Result = string.Empty;
   TestTime = string.Empty;
  }

  /// <summary>
  /// Seconds from TestTime; "1500 ms" gives 1.5, "00:01:30" gives 90, anything else, a malformed
  /// value included, gives 0.
  /// </summary>
  public double TestTimeInSeconds
  {
   get
   {
    // if it contains '<', dump it
    if (TestTime.Contains("<"))
     return 0;

    // if it contains 'ms', then it's measured in ms, convert
    if (TestTime.Contains(" ms"))
     return double.TryParse(TestTime.Replace(" ms", ""), out double ms) ? ms / 1000 : 0;

    // if it contains ':', then it's a TimeSpan, convert
    if (TestTime.Contains(":"))
    {
     TimeSpan t;
     TimeSpan.TryParse(TestTime, out t);

     return t.TotalSeconds;
    }

    return 0;
   }
  }
 }
}
