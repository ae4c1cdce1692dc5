/*
 * Command-line entry point that builds one TOF result document from five XML inputs found beside
 * the executing assembly. It loads them and fills the header from the act configuration. It then
 * turns each FT run-test entry into a Test whose information, parameters, results and raw data
 * come from TOF_Helper, and writes the collection to a file named after the header's FileID. Exit
 * code 0 means the file was written; 1 means an exception was logged and echoed to stderr.
 */
using System;
using System.IO;
using System.Reflection;
using InsightDiagsTofGenerator.TOFEngine;
using InsightDiagsTofGenerator.XML;
using InsightDiagsTofGenerator.XML.FT;
using InsightDiagsTofGenerator.XML.TestLog;
using RunTest = InsightDiagsTofGenerator.XML.FT.RunTest;

namespace InsightDiagsTofGenerator
{
  class Program
  {
    static int Main(string[] args)
    {
      try
      {
        var directorySeparator = Path.DirectorySeparatorChar.ToString();

        // Inputs and output are resolved against the assembly's folder, not the current working
        // directory.
        var strTestDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        var strTofcreator_InputFT = strTestDirectory + directorySeparator + "FT.xml";
        var strTofcreator_InputTestLog = strTestDirectory + directorySeparator + "testlog.xml";
        var strTofcreator_InputErrorLog = strTestDirectory + directorySeparator + "errorlog.xml";
        var strTofcreator_InputActCfg = strTestDirectory + directorySeparator + "act_cfg.xml";
        var strTofcreator_InputConfig = strTestDirectory + directorySeparator + "TofConfig.xml";
        var testResults = new TestResults();

        var ft = ObjectFactory.CreateFT(strTofcreator_InputFT);
        var testlog = ObjectFactory.CreateTestLog(strTofcreator_InputTestLog);
        var errorlog = ObjectFactory.CreateErrorLog(strTofcreator_InputErrorLog);
        var cfg = ObjectFactory.CreateActCfg(strTofcreator_InputActCfg);
        var config = ObjectFactory.CreateConfig(strTofcreator_InputConfig);

        testResults.xmlHeader = TOF_Helper.GenerateTofHeader(cfg);

        foreach (RunTest runTest in ft.diagRun.runTestList)
        {
          var diagnosticTest = new TOFEngine.Test();
          diagnosticTest.Information = TOF_Helper.GetTestInformation(runTest, cfg);
          // List.Find returns null when no configuration test has a Name equal to runTest.Test,
          // and that null is what GetTestParameters then receives.
          diagnosticTest.Parameters = TOF_Helper.GetTestParameters(runTest, config.testList.Find(t => t.Name == runTest.Test));
          bool testFailed = false;
          // testFailed is set by GetTestResults and must be read before GetTestRawData, which
          // depends on it.
          diagnosticTest.Results = TOF_Helper.GetTestResults(testlog, errorlog, runTest, out testFailed);
          diagnosticTest.RawData = TOF_Helper.GetTestRawData(runTest.Device, testFailed, config, cfg);
          testResults.TestList.Add(diagnosticTest);
        }

        // A FileID of ABC123 yields ABC123.xml beside the inputs, and the same FileID is what the
        // caller reads from stdout.
        var strTofcreator_Output = strTestDirectory + directorySeparator + testResults.xmlHeader.FileID + ".xml";
        
        XMLReaderAndWriter.WriteTo<TestResults>(testResults, strTofcreator_Output);
        Console.Write(testResults.xmlHeader.FileID); //output filename to stdout
        return 0; //success
      }
      catch (Exception e)
      {
        Utility.LogInfo(e.ToString());
        Console.Error.Write(e.ToString());
        return 1; //failed
      }
    }
  }
}
