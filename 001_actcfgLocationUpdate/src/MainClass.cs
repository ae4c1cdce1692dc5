/*
 * Runs the tool on three files beside the executable: it parses the configuration, rewrites device
 * captions in the target file, and keeps the previous file as a backup. Errors are printed to the
 * console rather than thrown.
 */
using System;
using System.IO;
using System.Reflection;

namespace act_cfg_LocationUpdate
{
	class MainClass
	{
		public static void Main (string[] args)
		{
			try {
				string forwardOrBackSlash = Path.DirectorySeparatorChar.ToString ();
				string curDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			
				string config_File = curDir + forwardOrBackSlash + "act_cfg_LocationUpdateConfig.xml";
				string configured_act_cfg_File = curDir + forwardOrBackSlash + "act_cfg.xml";
				string original_act_cfg_File = curDir + forwardOrBackSlash + "act_cfg.original.xml";
			
				ConfigFileParser cfgFileParser = new ConfigFileParser(config_File);
				Boolean cfgFileParserSuccess = cfgFileParser.Parse();
			
				// An error can be stored even when Parse succeeds, from a skipped device element.
				if (cfgFileParser.LocalException != null) {
					Console.WriteLine(cfgFileParser.LocalException.ToString());
				}
			
				if (cfgFileParserSuccess) {
				
					ActCfgParserAndEditor actCfgParserAndEditor = new ActCfgParserAndEditor(configured_act_cfg_File);
					string newActCfgXmlContent = actCfgParserAndEditor.UpdateLocationsAndGetNewXml(cfgFileParser);
					
			
					if (actCfgParserAndEditor.LocalException != null) {
						Console.WriteLine(actCfgParserAndEditor.LocalException.ToString());
					}
					
					// The file is replaced only when the edit succeeded and changed at least one
					// caption.
					if (newActCfgXmlContent != "" && actCfgParserAndEditor.ActCfgUpdated)
					{
						// File.Move fails if the destination exists, so the older backup is
						// deleted first.
						if (File.Exists(original_act_cfg_File))
							File.Delete(original_act_cfg_File);
						File.Move(configured_act_cfg_File, original_act_cfg_File);
						File.WriteAllText(configured_act_cfg_File, newActCfgXmlContent);
					}
				}
			}
			catch (Exception ex) {
				Console.WriteLine (ex.ToString());
			}
			
		}
	}
}
