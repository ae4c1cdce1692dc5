/*
 * Entry point that turns a configuration verification run into one test output XML file. It loads
 * cfgveroutput.xml, act_cfg.xml and cfgvertime.log from the executable's directory, then builds a
 * header and a single Test through TOF_Helper. It writes the result next to the inputs and prints
 * the FileID. It returns 0 on success; any exception is logged, echoed to standard error and
 * turned into exit code 1.
 */
using System;
using System.Reflection;
using System.IO;

using CVEngine = ConfigVerifyTofGenerator.TOFEngine;

namespace ConfigVerifyTofGenerator
{
    class Program
    {
        static int Main(string[] args)
        {
            try
            {
                string sepChar = Path.DirectorySeparatorChar.ToString();
                // Inputs and output live beside the assembly, not in the current working
                // directory.
                string configPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string configVerifyOutputPath = configPath + sepChar + "cfgveroutput.xml";
                string actCfgPath = configPath + sepChar + "act_cfg.xml";
                string configVerifyTimesPath = configPath + sepChar + "cfgvertime.log";
                string configVerifyTofPath;

                CVEngine.TestResults tofResults = new CVEngine.TestResults();

                XML.ConfigVerifyOutput.Root cfgverifOutput = ObjectFactory.CreateConfigVerifyOutput(configVerifyOutputPath);
                XML.ActCfg.Root actCfg = ObjectFactory.CreateActCfg(actCfgPath);
                ConfigVerifyTimes cfgverifTimes = ObjectFactory.CreateConfigVerifyTimes(configVerifyTimesPath);

                tofResults.xmlHeader = TOF_Helper.GenerateTofHeader(actCfg);

                CVEngine.Test test1 = new CVEngine.Test();
                test1.Information = TOF_Helper.GetTestInformation(cfgverifOutput);
                test1.Parameters = TOF_Helper.GetTestParameters();
                bool testFailed = false;
                // GetTestResults must run before GetTestRawData because it sets testFailed, which
                // is then passed to GetTestRawData.
                test1.Results = TOF_Helper.GetTestResults(cfgverifOutput, cfgverifTimes, out testFailed);
                test1.RawData = TOF_Helper.GetTestRawData(testFailed, configVerifyOutputPath);

                tofResults.TestList.Add(test1);

                //** Write output file to local directory */
                configVerifyTofPath = configPath + sepChar + tofResults.xmlHeader.FileID + ".xml";
                XMLReaderAndWriter.WriteTo(tofResults, configVerifyTofPath);

                // No newline follows the FileID, and it is the only standard output on success.
                Console.Write(tofResults.xmlHeader.FileID);
                return 0;
            }
            catch (Exception e)
            {
                Utility.LogInfo(e.ToString());
                Console.Error.Write(e.ToString());
                return 1;
            }
        }
    }
}
