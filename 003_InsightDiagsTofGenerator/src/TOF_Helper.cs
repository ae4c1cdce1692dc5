/*
 * Builds the parts of a TOF record for one test from parsed XML inputs: a header from the ActCfg
 * system properties, test information and parameters from an FT.xml test entry filtered by a
 * Config test, results from the test log and error log, and raw device data chosen by Config
 * device rules. GenerateParameter turns values into trimmed Name/Value pairs, and raw values
 * longer than 4096 characters are cut into numbered pieces. Two lazily filled static caches hold
 * the TOF key and the file ID timestamp taken from it. The key is read once from a file at the
 * root of the file system. Because of these caches, all headers built in one process share one
 * timestamp, and all information blocks share one TOFKey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InsightDiagsTofGenerator.XML.Config;
using InsightDiagsTofGenerator.XML.FT;
using InsightDiagsTofGenerator.XML.ActCfg;
using InsightDiagsTofGenerator.XML.ErrorLog;
using InsightDiagsTofGenerator.XML.TestLog;
using InsightDiagsTofGenerator.TOFEngine;

namespace InsightDiagsTofGenerator
{
    public static class TOF_Helper
    {
        /// <summary>
        /// The stamp comes from the cached value, so repeated calls in one process give the same
        /// TestDate and, for the same serial number, the same FileID.
        /// </summary>
        public static Header GenerateTofHeader(InsightDiagsTofGenerator.XML.ActCfg.Root actCfg)
        {
            Header tofHeader = new Header();
            try
            {
                string fileIdTimeFormat = "yyyyMMddHHmmss";
                // The offset is literal text, which matches the stamp because
                // GetFileIdDateTimeStamp returns a UTC value in every path; ffffff writes six
                // fractional digits.
                string testDateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.ffffff+00:00";
                DateTime fileIDDateTimeStamp = GetFileIdDateTimeStamp();
                InsightDiagsTofGenerator.XML.ActCfg.Property tempProp = null;

                // Category, structure and property names are compared after ToLower, so 'Overview'
                // and 'OVERVIEW' both match, and the first match in each list is used.
                try
                {
                    // Any missing category, structure or property makes this chain throw, and the
                    // catch below turns that into a placeholder value.
                    tempProp = actCfg.categoryList.Find(cat => cat.Name.ToLower() == "overview").structureList
                        .Find(str => str.Name.ToLower() == "system").propertyList
                        .Find(prop => prop.Name.ToLower() == "serialnumber") ?? throw new KeyNotFoundException();
                }
                catch
                {
                    tempProp = new InsightDiagsTofGenerator.XML.ActCfg.Property();
                    tempProp.Value = "serialNumber not found";
                }

                tofHeader.SerialNumber = tempProp.Value.Trim();
                // Example: serial 'ABC123' gives 'InsightDiags_ABC123_' followed by the 14 digits
                // of the stamp; the placeholder serial puts its own spaces into the ID.
                tofHeader.FileID = string.Format("InsightDiags_{0}_{1}", tofHeader.SerialNumber, fileIDDateTimeStamp.ToString(fileIdTimeFormat)).Trim();
                tofHeader.TestDate = fileIDDateTimeStamp.ToString(testDateTimeFormat);
                tofHeader.VFDMSchemaVersion = "2.0";
                tofHeader.TemplateVersionMain = "1.0";
                tofHeader.TemplateVersionDev = "1.0";
                try
                {
                    // Unlike the serial lookup, the structure here is matched by Caption rather
                    // than Name; a null Caption met before the match throws inside the try and
                    // yields the 'productID not found' placeholder.
                    tempProp = actCfg.categoryList.Find(cat => cat.Name.ToLower() == "system").structureList.Find(str => str.Caption.ToLower() == "system information - type 1").
                        propertyList.Find(prop => prop.Name.ToLower() == "skunumber") ?? throw new KeyNotFoundException();
                }
                catch
                {
                    tempProp = new InsightDiagsTofGenerator.XML.ActCfg.Property();
                    tempProp.Value = "productID not found";
                }

                tofHeader.ProductId = tempProp.Value.Trim();
            }
            catch
            {
                throw;
            }

            return tofHeader;
        }


        /// <summary>
        /// Returns the trimmed test ID plus additional-info pairs in a fixed order: tool and build
        /// details from ActCfg, the cached TOF key, then the FT.xml test attributes. Every value
        /// goes through GenerateParameter, so a null one throws, and the exception reaches the
        /// caller.
        /// </summary>
        public static Information GetTestInformation(RunTest runTest, InsightDiagsTofGenerator.XML.ActCfg.Root ActCfg)
        {
            Information info = new Information();
            try
            {
                info.TestID = runTest.Test.Trim();

                info.AdditionalInfoList.Add(GenerateParameter("TestRevision", ActCfg.BuildVersion));
                info.AdditionalInfoList.Add(GenerateParameter("ToolName", ActCfg.ProductName));
                info.AdditionalInfoList.Add(GenerateParameter("ToolRevision", ActCfg.BuildVersion));
                info.AdditionalInfoList.Add(GenerateParameter("ToolBuildDate", ActCfg.BuildDate));
                // GetTOFKey reads its file only on the first call; an unreadable file gives an
                // empty key here plus a log entry, not an exception.
                info.AdditionalInfoList.Add(GenerateParameter("TOFKey", GetTOFKey()));
                
                //add all FT.xml test parameters as AdditionalInformation.
                info.AdditionalInfoList.Add(GenerateParameter("caption", runTest.Caption));
                info.AdditionalInfoList.Add(GenerateParameter("component", runTest.Component));
                // Flag attributes are written as 'True' or 'False' by Utility.GetBoolValue; see
                // there for how the Enabled/Disabled enum maps.
                info.AdditionalInfoList.Add(GenerateParameter("deployAll", Utility.GetBoolValue(runTest.DeployAll)));
                info.AdditionalInfoList.Add(GenerateParameter("device", runTest.Device));
                info.AdditionalInfoList.Add(GenerateParameter("disabled", Utility.GetBoolValue(runTest.Disabled)));
                info.AdditionalInfoList.Add(GenerateParameter("enabled", Utility.GetBoolValue(runTest.Enabled)));
                info.AdditionalInfoList.Add(GenerateParameter("hint", runTest.Hint));
                info.AdditionalInfoList.Add(GenerateParameter("ignoreFile", runTest.IgnoreFile));
                info.AdditionalInfoList.Add(GenerateParameter("required", Utility.GetBoolValue(runTest.Required)));
                info.AdditionalInfoList.Add(GenerateParameter("retries", runTest.Retries.ToString()));
                info.AdditionalInfoList.Add(GenerateParameter("selected", Utility.GetBoolValue(runTest.Selected)));
                info.AdditionalInfoList.Add(GenerateParameter("singleThread", Utility.GetBoolValue(runTest.SingleThread)));
                info.AdditionalInfoList.Add(GenerateParameter("tcLoadFilename", runTest.TcLoadFilename));
            }
            catch
            {
                throw;
            }

            return info;
        }



        /// <summary>
        /// Copies the test's collected parameters. With no config test or no parameter section,
        /// every parameter goes through. Otherwise, with Exclude False only the names the section
        /// lists go through, and with Exclude True all but those.
        /// </summary>
        public static Parameters GetTestParameters(RunTest runTest, InsightDiagsTofGenerator.XML.Config.Test configTest)
        {
            Parameters parameters = new Parameters();
            try
            {
                //check collected parameters
                foreach (var param in runTest.parameterList)
                {
                    if (configTest != null && configTest.ParameterListSection != null)
                    {
                        // Names are matched with ==, so the match is case-sensitive, and only the
                        // first config entry with that name is considered.
                        TagWithName findResult = configTest.ParameterListSection.parameterList.Find(configParam => configParam.Name == param.Name);

                        // Worked cases: with Exclude False, a listed name gives true == true and
                        // is kept, while an unlisted one gives false == true and is dropped. With
                        // Exclude True, a listed name gives true == false and is dropped.
                        if ((findResult != null) == (configTest.ParameterListSection.Exclude == Utility.BoolEnum.False))
                        {
                            parameters.ParameterList.Add(GenerateParameter(param.Name, param.Value));
                        }
                    }
                    else
                    {
                        parameters.ParameterList.Add(GenerateParameter(param.Name, param.Value));
                    }
                }
            }
            catch
            {
                throw;
            }

            return parameters;
        }


        /// <summary>
        /// Finds the test log record by caption (case-sensitive, first match). failed becomes true
        /// only when that record's result reads 'failed' in any letter case, so a missing record
        /// counts as not failed.
        /// </summary>
        public static Results GetTestResults(InsightDiagsTofGenerator.XML.TestLog.Root testlog, InsightDiagsTofGenerator.XML.ErrorLog.Root errorlog, RunTest runTest, out bool failed)
        {
            Results results = new Results();
            failed = false;
            try
            {

                string completionTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fff'+00:00'";
                TestLogRecord tlRecord = testlog.TestLogRecordList.Find(rec => rec.TestCaption == runTest.Caption);

                if (tlRecord != null && !string.IsNullOrWhiteSpace(tlRecord.TestCaption))
                {
                    // '0.####' keeps up to four decimals without trailing zeros, using the current
                    // culture's separator: 12.34567 gives '12.3457' and 5 gives '5'.
                    results.TestTime = tlRecord.TestTimeInSeconds.ToString("0.####");
                    // DateTime.Parse uses the current culture. A string without an offset is taken
                    // as local time and converted to UTC, and one with an offset ends up as that
                    // same instant in UTC.
                    DateTime completionTime = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(tlRecord.TestCompletion.CompletionTime));
                    // Start is completion minus the duration: completion 12:00:10 with 2.5 s gives
                    // 12:00:07.5. completionTime is already UTC, so this second conversion leaves
                    // the value unchanged.
                    DateTime testStartTime = TimeZoneInfo.ConvertTimeToUtc(completionTime.AddSeconds(-1 * tlRecord.TestTimeInSeconds));
                    

                    results.AdditionalResultList.Add(GenerateParameter("StartDateTime", testStartTime.ToString(completionTimeFormat)));
                    results.AdditionalResultList.Add(GenerateParameter("EndDateTime", completionTime.ToString(completionTimeFormat)));

                    if (tlRecord.TestCompletion.Result.ToLower() == "failed")
                    {
                        // The error log is searched by the same caption; when no record matches,
                        // the three error fields get fixed placeholder texts instead.
                        ErrorLogRecord errorLogRecord = errorlog.ErrorLogRecordList.Find(rec => rec.TestCaption == runTest.Caption);

                        bool errorFound = (errorLogRecord != null && !string.IsNullOrWhiteSpace(errorLogRecord.TestCaption));

                        results.ErrorCode = errorFound ? errorLogRecord.ErrorSection.ErrorCode.Trim() : "<Code Not Found In Error Log>";
                        results.ErrorDesc = errorFound ? errorLogRecord.ErrorSection.Text.Trim() : "<Description Not Found In Error Log>";
                        results.TimeToFail = tlRecord.TestTimeInSeconds.ToString("0.####");
                        results.AdditionalResultList.Add(GenerateParameter("ErrorDescDetails", errorFound ? errorLogRecord.ErrorSection.RepairActionSection.Text : "<Repair Action Not Found In Error Log>"));
                        failed = true;
                    }

                    // Exactly one ErrorDescDetails entry is written in this branch: the repair
                    // text on failure, an empty value otherwise.
                    if (failed == false)
                    {
                        results.AdditionalResultList.Add(GenerateParameter("ErrorDescDetails", ""));
                    }

                    // These copy the test log values as read, including the unconverted completion
                    // time string, after the derived entries above.
                    results.AdditionalResultList.Add(GenerateParameter("failedCount", tlRecord.FailedCount.ToString()));
                    results.AdditionalResultList.Add(GenerateParameter("passedCount", tlRecord.PassedCount.ToString()));
                    results.AdditionalResultList.Add(GenerateParameter("testTime_diags", tlRecord.TestTime));
                    results.AdditionalResultList.Add(GenerateParameter("completionTime", tlRecord.TestCompletion.CompletionTime));
                    results.AdditionalResultList.Add(GenerateParameter("result", tlRecord.TestCompletion.Result));
                }
                else //tlRecord == null meaning FT.xml specified test but testlog.xml has no record.
                {
                    // A test with no log record still gets a result: empty timing and error
                    // fields, both timestamps set to the current UTC time, no count entries, and
                    // result 'did_not_run'.
                    results.ErrorCode = "";
                    results.ErrorDesc = "";
                    results.TestTime = "";
                    results.TimeToFail = "";
                    
                    DateTime nowtime = DateTime.UtcNow;

                    results.AdditionalResultList.Add(GenerateParameter("StartDateTime", nowtime.ToString(completionTimeFormat)));
                    results.AdditionalResultList.Add(GenerateParameter("EndDateTime", nowtime.ToString(completionTimeFormat)));

                    results.AdditionalResultList.Add(GenerateParameter("ErrorDescDetails", "TEST_NOT_FOUND: The test was specified in the FT.xml file, but no record found on testlog.xml."));

                    results.AdditionalResultList.Add(GenerateParameter("result", "did_not_run"));
                    failed = false;
                }
            }
            catch
            {
                throw;
            }

            return results;
        }


        /// <summary>
        /// Returns the raw device properties to report for one test. The device is found by exact
        /// name in ActCfg and its rules by Class in Config. An unknown device name yields an empty
        /// RawData, and so does a device whose class has no rules when the test passed.
        /// </summary>
        public static RawData GetTestRawData(string deviceName, bool testFailed, InsightDiagsTofGenerator.XML.Config.Root config, InsightDiagsTofGenerator.XML.ActCfg.Root actCfg)
        {
            RawData rawData = new RawData();
            try
            {
                InsightDiagsTofGenerator.XML.ActCfg.Device device = actCfg.AllDevices.Find(dev => dev.Name == deviceName);
                if (device != null)
                {
                    //find configuration based on Device.Class
                    string deviceClass = device.Class;   
                    InsightDiagsTofGenerator.XML.Config.Device configDevice = config.deviceList.Find(dev => dev.Class == deviceClass);

                    // Structure parents are populated before the combined property list is taken;
                    // keep this order.
                    device.PopulateStructureListParent();
                    List<InsightDiagsTofGenerator.XML.ActCfg.Property> properties = device.AllPropertiesIncludingStructures;

                    if (configDevice != null)
                    {

                        //if raw values "always" or "onerror"
                        if (configDevice.Always.All == Utility.BoolEnum.True
                            || (testFailed && configDevice.OnError.All == Utility.BoolEnum.True))
                        {
                           foreach (var prop in properties)
                            {
                                // A property whose value is longer than 4096 characters becomes
                                // several entries here.
                                rawData.RawDataParameters.AddRange(SplitRawDataItemIfNecessary(prop.Name, prop.Value));
                            }
                        }
                        else//target rawdata values
                        {
                            foreach (var prop in properties)
                            {
                                // Otherwise only named properties are taken: those listed under
                                // Always on every run, plus those under OnError when the test
                                // failed. Matching is by exact, case-sensitive name.
                                if ((configDevice.Always.propertyList.Find(prop2 => prop2.Name == prop.Name) != null)
                                    || (testFailed && configDevice.OnError.propertyList.Find(prop3 => prop3.Name == prop.Name) != null))
                                {
                                    rawData.RawDataParameters.AddRange(SplitRawDataItemIfNecessary(prop.Name, prop.Value));
                                }
                            }
                        }
                    }
                    else if (testFailed == true) //Device entry for this devices' class is not in the config.xml, but test failed and need the raw data, so page all of it in.
                    {
                        foreach (var prop in properties)
                        {
                            rawData.RawDataParameters.AddRange(SplitRawDataItemIfNecessary(prop.Name, prop.Value));
                        }
                    }
                    
                    

                }
            }
            catch
            {
                throw;
            }

            return rawData;
        }


        /// <summary>
        /// The value is trimmed and the name kept as given; a null value makes Trim throw
        /// NullReferenceException.
        /// </summary>
        public static InsightDiagsTofGenerator.TOFEngine.Parameter GenerateParameter(string name, string value)
        {
            return new InsightDiagsTofGenerator.TOFEngine.Parameter() { Name = name, Value = value.Trim() };
        }



        //check if data item needs to be split and return list of resulting parameters.
        private static List<InsightDiagsTofGenerator.TOFEngine.Parameter> SplitRawDataItemIfNecessary(string name, string value)
        {
            List<InsightDiagsTofGenerator.TOFEngine.Parameter> parameters = new List<InsightDiagsTofGenerator.TOFEngine.Parameter>();

            // Values of up to and including 4096 characters stay whole and go through
            // GenerateParameter, which trims them.
            int truncHigher = 4096;
            int valueLength = value.Length;

            if (valueLength > truncHigher)
            {
                // Ceiling division: 10000 characters gives 10000 / 4096 = 2, plus 1 for the
                // remainder, so 3 pieces; exactly 8192 gives 2 pieces and no remainder.
                int remainder = (valueLength % truncHigher > 0) ? 1 : 0;
                int numItemsToSplitTo = (valueLength / truncHigher) + remainder;

                for (int i = 0; i < numItemsToSplitTo; ++i)
                {
                    int startIndex = truncHigher * i;
                    string valueSubstring = "";
                    try
                    {
                        // For the last, shorter piece, Substring with the full length throws
                        // ArgumentOutOfRangeException and the catch takes the rest. In the 10000
                        // example, piece 2 starts at 8192 and holds 1808 characters.
                        valueSubstring = value.Substring(startIndex, truncHigher);
                    }
                    catch
                    {
                        //retrieve what remains
                        valueSubstring = value.Substring(startIndex);
                    }

                    // Pieces are not trimmed, so joined again they give the whole value.
                    parameters.Add(new InsightDiagsTofGenerator.TOFEngine.Parameter() { Name = name + "_split" + i, Value = valueSubstring });
                }
            }
            else
            {
                parameters.Add(GenerateParameter(name, value));
            }

            return parameters;
        }

        /// <summary>
        /// _gotTofKey records that a read was tried, so a failed read is not retried and the empty
        /// key is used for the rest of the process.
        /// </summary>
        private static string _tofKey = "";
        private static bool _gotTofKey = false;



        /// <summary>
        /// The name is prefixed with the directory separator, so it points at
        /// TOFKeyReferenceFile.txt at the root of the file system or current drive, not beside the
        /// program.
        /// </summary>
        private static string GetTOFKey()
        {
            
            try
            {
                if (_gotTofKey == false)
                {
                    string delimiter = Path.DirectorySeparatorChar.ToString();
                    string tofKeyFileName = delimiter + "TOFKeyReferenceFile.txt";

                    _tofKey = File.ReadAllText(tofKeyFileName).Trim();
                    _gotTofKey = true;
                }
            }
            catch (System.Exception ex)
            {
                // The failure is logged and treated as an empty key, which GetFileIdDateTimeStamp
                // answers with the clock.
                Utility.LogInfo("TOFKey file error: " + ex.ToString());
                _gotTofKey = true;
                _tofKey = "";
                
            }

            return _tofKey;
        }


        /// <summary>
        /// Cached stamp shared by all headers; _gotFileIdDateTimeStamp makes it be computed once,
        /// whether or not that attempt succeeds.
        /// </summary>
        private static DateTime _fileIdDateTimeStamp;
        private static bool _gotFileIdDateTimeStamp = false;

        /// <summary>
        /// Takes the stamp from the TOF key when there is one, else from the clock.
        /// </summary>
        private static DateTime GetFileIdDateTimeStamp()
        {

            try
            {
                if (_gotFileIdDateTimeStamp == false)
                {
                    string tofKey = GetTOFKey();
                    if (tofKey == "")
                    {
                        _gotFileIdDateTimeStamp = true;
                        _fileIdDateTimeStamp = DateTime.UtcNow;
                    }
                    else
                    {
                        // Characters 4 through 13 of the key are read as Unix seconds. A key
                        // shorter than 14 characters, or text there that does not parse as a
                        // number, throws and falls back to the current UTC time.
                        string tofKeySubstring = tofKey.Substring(4, 10);
                        long timeStamp = Convert.ToInt64(tofKeySubstring);
                        // FromUnixTime already returns a UTC value, so the conversion leaves it
                        // unchanged.
                        _fileIdDateTimeStamp = TimeZoneInfo.ConvertTimeToUtc(Utility.FromUnixTime(timeStamp));
                        _gotFileIdDateTimeStamp = true;
                    }                    
                }
            }
            catch (System.Exception ex)
            {
                Utility.LogInfo("TOFKey DateTime stamp file error: " + ex.ToString());
                _gotFileIdDateTimeStamp = true;
                _fileIdDateTimeStamp = DateTime.UtcNow;

            }

            return _fileIdDateTimeStamp;
        }
    }
}
