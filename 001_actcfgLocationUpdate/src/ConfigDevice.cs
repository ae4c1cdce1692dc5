/*
 * Holds one device class name and the distinct property names read from a device element; two
 * instances are equal when their class names match.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace act_cfg_LocationUpdate
{
	public class ConfigDevice : IEquatable<ConfigDevice>
	{

		private string className;
		private List<string> properties;

		public ConfigDevice (string deviceClass)
		{
			className = deviceClass;
			properties = new List<string> ();
		}

		public void ReadProperties(XmlNode deviceNode) {
			XmlNodeList selectNodesResult = null;
			try {
				selectNodesResult = deviceNode.SelectNodes("property");
			} catch {
				
			}
			foreach (XmlNode node in selectNodesResult) {
				if (node.Name == "property") {
					try {
						// A property without a name attribute throws and is skipped.
						string propertyName = node.Attributes["name"].Value;

						// Duplicate names are kept once, in the order first seen.
						if (!properties.Contains(propertyName))
						{
							properties.Add(propertyName);
						}	
					} catch {
					}
				}
			}

		}

		public bool Equals(ConfigDevice other)
		{
			return this.ClassName == other.ClassName;
		}

		public List<string> Properties {
			get {
				return properties;
			}
		}

		public string ClassName {
			get {
				return className;
			}
		}
	}
}
