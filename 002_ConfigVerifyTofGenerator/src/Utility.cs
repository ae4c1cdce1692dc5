/*
 * Shared helpers: enums whose XmlEnum attributes map XML values onto False and True members,
 * conversion of those members to boolean strings, a file logger, and the Unix-seconds-to-UTC
 * conversion used to decode the TOF key's stamp.
 */
using ConfigVerifyTofGenerator;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace ConfigVerifyTofGenerator {
    public class Utility {
        #region Enums

        /// <summary>
        /// XmlSerializer reads "0" as False and "1" as True.
        /// </summary>
        public enum BoolEnum {
            [XmlEnum("0")]
            False,
            [XmlEnum("1")]
            True
        }

        public enum BoolEnum2 {
            [XmlEnum("Enabled")]
            False,
            [XmlEnum("Disabled")]
            True
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Goes through the member name, so False gives "False" and True gives "True". This works
        /// only while both enums name their members exactly False and True.
        /// </summary>
        public static string GetBoolValue(BoolEnum value) {
            return Convert.ToBoolean(value.ToString()).ToString();
        }

        public static string GetBoolValue(BoolEnum2 value) {
            return Convert.ToBoolean(value.ToString()).ToString();
        }

        /// <summary>
        /// Writes a local-time header line with hundredths of a second, then the message, to the
        /// assembly name plus ".error.log" beside the executing assembly. Every exception is
        /// swallowed, so logging never throws into the caller.
        /// </summary>
        public static void LogInfo(string info) {
            try {
                string codeBase = Assembly.GetExecutingAssembly().GetName().Name;
                string separatorString = Path.DirectorySeparatorChar.ToString();
                string cwd = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string pathToLogFile = cwd + separatorString + codeBase + ".error.log";
                DateTime nowTime = DateTime.Now;

                if(!File.Exists(pathToLogFile)) {
                    File.WriteAllText(pathToLogFile, "**** " + nowTime.ToString("yyyy-MM-dd HH:mm:ss.ff") + " ****\n");
                }
                else {
                    File.AppendAllText(pathToLogFile, "**** " + nowTime.ToString("yyyy-MM-dd HH:mm:ss.ff") + " ****\n");
                }
                File.AppendAllText(pathToLogFile, info + "\n");
            }
            catch {
            }
        }

        /// <summary>
        /// Adds seconds to the UTC epoch, e.g. 86400 gives one day past it. A result outside
        /// DateTime's range throws ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime) {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(unixTime);
        }

        #endregion
    }
}
