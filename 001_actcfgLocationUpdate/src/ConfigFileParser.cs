/*
 * Loads the configuration XML and fills Devices with one ConfigDevice per distinct class name.
 * Parse returns false when loading or querying the file throws. A device element that cannot be
 * read is skipped and recorded in LocalException, and Parse still returns true.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace act_cfg_LocationUpdate
{
	public class ConfigFileParser
	{
		String _configFile;
		Exception localException;
		List<ConfigDevice> devices;

		public ConfigFileParser (String configFile)
		{
			_configFile = configFile;
			devices = new List<act_cfg_LocationUpdate.ConfigDevice> ();
		}

		public Boolean Parse() {
			string thisMethodName = this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name;
			try {
				XmlDocument xmlDoc = new XmlDocument ();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load (_configFile);
				XmlNode selectSingleNodeInXmlDoc = xmlDoc.SelectSingleNode ("/");
				XmlNodeList selectNodesResult;
				try {
					// Matches device elements at any depth in the document.
					selectNodesResult = selectSingleNodeInXmlDoc.SelectNodes ("//device");
				} catch (Exception ex) {
					Exception customException = new Exception ("Selecting <device> nodes.", ex);
					localException = ExceptionsHelper.GenerateExceptionStackTrace (customException, thisMethodName);
					return false;
				} 
				foreach (XmlNode node in selectNodesResult) {
					try {
						if (node.Name == "device") {
							string deviceClassName = node.Attributes ["class"].Value;
							ConfigDevice configDevice = new ConfigDevice (deviceClassName);
							// Contains compares through ConfigDevice.Equals, so a repeated class
							// is skipped and only its first element's properties are read.
							if (!devices.Contains (configDevice)) {
								configDevice.ReadProperties (node);
								devices.Add (configDevice);
							}
						}
					} catch {
						Exception customException = new Exception("<device> section could not be parsed.");
						// Each failing element overwrites the stored error, so only the last one
						// is kept.
						localException = ExceptionsHelper.GenerateExceptionStackTrace (customException, thisMethodName);
					}
				}
				return true;
			}
			catch (Exception ex) {
				localException = ExceptionsHelper.GenerateExceptionStackTrace (ex, thisMethodName);
				return false;
			} 

		}

		public Exception LocalException {
			get {
				return localException;
			}
		}

		public List<ConfigDevice> Devices {
			get {
				return devices;
			}
		}
	}
}
