/*
 * Builds the header, information, parameters, results and raw-data sections of a TOF record from a
 * parsed ActCfg document, a parsed Config Verify output and its start and end times. Two lazily
 * loaded statics are shared across calls: the TOF key read from a reference file, and a file-ID
 * timestamp parsed out of that key. Every section built in one process therefore sees the same key
 * and stamp. GetTestResults sets an out flag on failure, and GetTestRawData embeds the output
 * file's text only when its testFailed argument is true.
 */
using ConfigVerifyTofGenerator.TOFEngine;
using ConfigVerifyTofGenerator.XML.ActCfg;
using ConfigVerifyTofGenerator.XML.ConfigVerifyOutput;
using System;

namespace ConfigVerifyTofGenerator {
    public static class TOF_Helper {
        #region Members

        /// <summary>
        /// Cached TOF key. _gotTofKey stays true after the first attempt even if that attempt
        /// failed, so the file is read at most once per process and a failure leaves this empty for
        /// good.
        /// </summary>
        private static string _tofKey = "";
        private static bool _gotTofKey = false;

        /// <summary>
        /// Cached stamp decoded from the TOF key, or the UTC time of the first failed attempt; both
        /// are UTC-kind, so FileID and TestDate format the same clock.
        /// </summary>
        private static DateTime _fileIdDateTimeStamp;
        private static bool _gotFileIdDateTimeStamp;

        #endregion

        #region Static Methods

        /// <summary>
        /// Serial number comes from overview/system/serialnumber and product ID from
        /// system/sysinfo0100/skunumber, with names matched case-insensitively by lowering both
        /// sides. If any level is absent, Find returns null and the chained access throws
        /// NullReferenceException, which is rethrown to the caller.
        /// </summary>
        public static Header GenerateTofHeader(XML.ActCfg.Root actCfg) {
            Header result = new Header();
            try {
                const string fileIdDateStringFormat = "yyyyMMddHHmmss";
                const string dateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

                // Taken once here, so FileID and TestDate below use the same instant.
                DateTime fileDateTime = GetFileIdDateTimeStamp();
                result.SerialNumber = actCfg.categoryList.Find(cat => cat.Name.ToLower() == "overview").structureList.Find(str => str.Name.ToLower() == "system").propertyList.Find(prop => prop.Name.ToLower() == "serialnumber").Value.Trim();
                // For serial "SN1" this yields "ConfigVerify_SN1_" followed by the stamp's 14
                // digits in year-month-day-hour-minute-second order.
                result.FileID = $"ConfigVerify_{result.SerialNumber}_{fileDateTime.ToString(fileIdDateStringFormat)}".Trim();
                result.TestDate = fileDateTime.ToString(dateTimeFormat);
                result.VFDMSchemaVersion = "2.0";
                result.TemplateVersionMain = "1.0";
                result.TemplateVersionDev = "1.0";
                result.ProductId = actCfg.categoryList.Find(cat => cat.Name.ToLower() == "system").structureList.Find(str => str.Name.ToLower() == "sysinfo0100").propertyList.Find(prop => prop.Name.ToLower() == "skunumber").Value.Trim();
            }
            catch {
                throw;
            }
            return result;
        }

        /// <summary>
        /// GenerateParameter trims each value, so a null Version throws here.
        /// </summary>
        public static Information GetTestInformation(XML.ConfigVerifyOutput.Root configVerifyOutput) {
            Information result = new Information();
            try {
                result.TestID = "Config Verify";
                result.AdditionalInfoList.Add(GenerateParameter("TestRevision", configVerifyOutput.Version));
                // Reuses the cached key; a failed read gives an empty string here, not an
                // exception.
                result.AdditionalInfoList.Add(GenerateParameter("TOFKey", GetTOFKey()));
            }
            catch {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns an empty section; no test parameters are set.
        /// </summary>
        public static Parameters GetTestParameters() {
            Parameters result = new Parameters();
            return result;
        }

        /// <summary>
        /// Both times are parsed with the caller-supplied DateFormat under the invariant culture.
        /// They must match it exactly apart from the inner whitespace AllowInnerWhite permits, or
        /// ParseExact throws FormatException.
        /// </summary>
        public static Results GetTestResults(XML.ConfigVerifyOutput.Root configVerifyOutput, ConfigVerifyTimes configVerifyTimes, out bool failed) {
            Results result = new Results();
            failed = false;
            try {
                const string dateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                DateTime endTime = DateTime.ParseExact(configVerifyTimes.EndTime, configVerifyTimes.DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowInnerWhite);
                DateTime startTime = DateTime.ParseExact(configVerifyTimes.StartTime, configVerifyTimes.DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowInnerWhite);
                // Negative when EndTime precedes StartTime; nothing clamps it.
                double timeSpan = (endTime - startTime).TotalSeconds;

                // "0.####" keeps up to four decimals and drops trailing zeros: 12.34567 s becomes
                // "12.3457" and 5 s becomes "5".
                result.TestTime = timeSpan.ToString("0.####");
                result.AdditionalResultList.Add(GenerateParameter("StartDateTime", startTime.ToString(dateTimeFormat)));
                result.AdditionalResultList.Add(GenerateParameter("EndDateTime", endTime.ToString(dateTimeFormat)));

                // Compared after lowering, so "Failed" and "FAILED" both match; any other value
                // leaves the error fields unset and failed false.
                if(configVerifyOutput.Result.ToLower() == "failed") {
                    // Only the error code comes from the output; ErrorDesc is always the
                    // placeholder and TimeToFail reuses the whole run duration.
                    result.ErrorCode = String.IsNullOrWhiteSpace(configVerifyOutput.ErrorCode) ? "<Code Not Found In Config Verify Output File>" : configVerifyOutput.ErrorCode.Trim();
                    result.ErrorDesc = "<Description Not Found In Config Verify Output File>";
                    result.TimeToFail = timeSpan.ToString("0.####");
                    failed = true;
                }
                // Added for every outcome, after the two time entries.
                result.AdditionalResultList.Add(GenerateParameter("result", configVerifyOutput.Result));
            }
            catch {
                throw;
            }
            return result;
        }

        /// <summary>
        /// A passing run returns an empty RawData. A failed run stores the whole output file under
        /// cfgveroutput_xml_contents, split into numbered chunks when longer than 4096 characters.
        /// </summary>
        public static RawData GetTestRawData(bool testFailed, string configVerifyOutputFile) {
            RawData result = new RawData();
            try {
                if(testFailed) {
                    string configVerifyOutputFileContents = System.IO.File.ReadAllText(configVerifyOutputFile);
                    result.RawDataParameters.AddRange(SplitRawDataItemIfNecessary("cfgveroutput_xml_contents", configVerifyOutputFileContents));
                }
            }
            catch {
                throw;
            }
            return result;
        }

        // Misc

        public static Parameter GenerateParameter(string name, string value) {
            // A null value throws NullReferenceException from Trim.
            return new Parameter() { Name = name, Value = value.Trim() };
        }

        #region Privates

        /// <summary>
        /// A 10000-character value gives 10000/4096 = 2 with remainder 1808, so 3 pieces covering
        /// 0–4095, 4096–8191 and 8192–9999, named name_split0 to name_split2. A value of 4096
        /// characters or fewer stays one parameter under the bare name and is trimmed by
        /// GenerateParameter.
        /// </summary>
        private static System.Collections.Generic.List<Parameter> SplitRawDataItemIfNecessary(string name, string value) {
            System.Collections.Generic.List<Parameter> result = new System.Collections.Generic.List<Parameter>();
            int divSize = 4096;
            int valueLength = value.Length;

            if(valueLength > divSize) {
                int remainder = (valueLength % divSize) > 0 ? 1 : 0;
                int divisions = (valueLength / divSize) + remainder;
                for(int index = 0; index < divisions; index++) {
                    int substringFirstIndex = divSize * index;
                    string data = "";
                    try {
                        // When fewer than divSize characters remain, Substring throws
                        // ArgumentOutOfRangeException and the catch takes the rest. An exact
                        // multiple of divSize never takes that path.
                        data = value.Substring(substringFirstIndex, divSize);
                    }
                    catch {
                        data = value.Substring(substringFirstIndex);
                    }
                    // Pieces are not trimmed, so joined again they give the whole value.
                    result.Add(new Parameter() { Name = name + "_split" + index.ToString(), Value = data });
                }
            }
            else {
                result.Add(GenerateParameter(name, value));
            }
            return result;
        }

        /// <summary>
        /// Reads TOFKeyReferenceFile.txt from the filesystem root (on Windows, the current drive's
        /// root) and trims it. Any error is logged and cached as an empty key, so later calls
        /// neither retry nor throw.
        /// </summary>
        private static string GetTOFKey() {
            try {
                if(!_gotTofKey) {
                    string separatorString = System.IO.Path.DirectorySeparatorChar.ToString();
                    string tofKeyFilePath = separatorString + "TOFKeyReferenceFile.txt";
                    _tofKey = System.IO.File.ReadAllText(tofKeyFilePath).Trim();
                    _gotTofKey = true;
                }
            }
            catch(Exception ex) {
                Utility.LogInfo("TOFKey file error: " + ex.ToString());
                _gotTofKey = true;
                _tofKey = "";
            }
            return _tofKey;
        }

        /// <summary>
        /// Characters 4 through 13 of the key are parsed as Unix seconds, e.g. a field "0000086400"
        /// gives one day after the epoch. A key shorter than 14 characters or a non-numeric field
        /// throws. The catch then substitutes the current UTC time, cached like a success.
        /// </summary>
        private static DateTime GetFileIdDateTimeStamp() {
            try {
                if(!_gotFileIdDateTimeStamp) {
                    string tofKey = GetTOFKey();
                    string unixTimeOfFileIdDateStamp = tofKey.Substring(4, 10);
                    long unixTime = Convert.ToInt64(unixTimeOfFileIdDateStamp);
                    _fileIdDateTimeStamp = Utility.FromUnixTime(unixTime);
                    _gotFileIdDateTimeStamp = true;
                }
            }
            catch(Exception ex) {
                Utility.LogInfo("TOFKey DateTime stamp file error: " + ex.ToString());
                _gotFileIdDateTimeStamp = true;
                _fileIdDateTimeStamp = DateTime.UtcNow;
            }
            return _fileIdDateTimeStamp;
        }
        #endregion

        #endregion 
    }
}
