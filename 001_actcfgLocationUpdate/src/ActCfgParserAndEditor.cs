/*
 * Rewrites device captions in the XML file given to the constructor, using the device classes and
 * property names from a parsed ConfigFileParser. For each matching property, its caption and value
 * are appended to its device's caption. UpdateLocationsAndGetNewXml returns the edited document as
 * text. On failure it returns an empty string and puts the wrapped error in LocalException.
 * ActCfgUpdated reports whether any caption changed.
 */
using System;
using System.Xml;
using System.Text;
using System.Linq;
using System.IO;

namespace act_cfg_LocationUpdate
{
	public class ActCfgParserAndEditor
	{
		private String _act_cfg_File;
		private Boolean actCfgUpdated;
		private Exception localException;

		public ActCfgParserAndEditor (String act_cfg_File)
		{
			_act_cfg_File = act_cfg_File;
			actCfgUpdated = false;

		}

		public string UpdateLocationsAndGetNewXml(ConfigFileParser configFileParser) {
			string thisMethodName = this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name;
			try {
				string actCfgText = File.ReadAllText(_act_cfg_File);
				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver stops external DTDs and entities from being fetched while
				// loading.
				xmlDoc.XmlResolver = null;
				// LoadXml throws on characters that XML forbids, so they are dropped first.
				actCfgText = RemoveInvalidXmlChars (actCfgText);
				xmlDoc.LoadXml(actCfgText);
				XmlNode selectSingleNodeInXmlDoc = xmlDoc.SelectSingleNode ("/");
				XmlNodeList selectNodesResult;
				foreach (ConfigDevice configDevice in configFileParser.Devices) {
					// Every device element of that class anywhere in the document is edited, not
					// only the first.
					selectNodesResult = selectSingleNodeInXmlDoc.SelectNodes("//device[@class="+ XPathLiteral(configDevice.ClassName) +"]");
					if (selectNodesResult.Count > 0) {
						foreach (XmlNode selectNode in selectNodesResult) {
							foreach (string property in configDevice.Properties) {
								// The descendant search finds the property at any depth under this
								// device, and only the first match for each name is used.
								XmlNode propertyNode = selectNode.SelectSingleNode(".//property[@name="+ XPathLiteral(property) +"]");
								if (propertyNode != null) {
									try {
										// A missing caption or value attribute throws here, and
										// the empty catch skips just that property.
										string propertyNameFieldCaption = propertyNode.Attributes["caption"].Value;
										string propertyNameFieldValue = propertyNode.Attributes["value"].Value;
	
										string currentDeviceCaption= selectNode.Attributes["caption"].Value;
										// Example: caption "Pump" with property caption "Room" and
										// value "12" becomes "Pump, Room 12". A caption that holds
										// that text already, from an earlier run, is left as it is,
										// so running the tool twice changes nothing.
										string appendedText = ", " + propertyNameFieldCaption + " " + propertyNameFieldValue;
										// The trailing comma stops a near match from counting, so
										// an existing ", Room 123" does not hide a new ", Room
										// 12".
										if ((currentDeviceCaption + ",").Contains (appendedText + ","))
											continue;
										currentDeviceCaption = currentDeviceCaption + appendedText;
										selectNode.Attributes["caption"].Value = currentDeviceCaption;

										actCfgUpdated = true;
									} catch {

									}
			
								}
							}
						}
					}
				}
				return Beautify (xmlDoc);
			}
			catch (Exception ex) {
				localException = ExceptionsHelper.GenerateExceptionStackTrace (ex, thisMethodName);
				return "";
			} 

		}

		/// <summary>
		/// Quotes a value for use inside an XPath expression: O'Brien becomes "O'Brien", and a'b"c,
		/// which holds both quote kinds, becomes concat('a',"'",'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if (!value.Contains("'"))
				return "'" + value + "'";
			if (!value.Contains("\""))
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		private string Beautify(XmlDocument doc)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "  ";
			settings.NewLineChars = "\r\n";
			settings.NewLineHandling = NewLineHandling.Replace;
			// The encoding has no byte-order mark, so the decoded string does not begin with one.
			settings.Encoding = new UTF8Encoding (false);

			string content = "";
			using (MemoryStream ms = new MemoryStream())
			{
				using (var writer = new StreamWriter(ms, settings.Encoding))
				{
					doc.Save(writer);
				}
				content = System.Text.Encoding.UTF8.GetString(ms.ToArray());
				content = RemoveInvalidXmlChars (content);
			}
			return content;
		}
		public Boolean ActCfgUpdated {
			get {
				return actCfgUpdated;
			}
		}
		public Exception LocalException {
			get {
				return localException;
			}
		}
		public string RemoveInvalidXmlChars(string text)
		{
			// A character outside the basic plane is a surrogate pair, kept whole.
			var validXmlChars = text.Where((ch, i) => XmlConvert.IsXmlChar(ch) || char.IsSurrogatePair (text, i) || (i > 0 && char.IsSurrogatePair (text, i - 1))).ToArray();
			return new string(validXmlChars);
		}
	}

}
