/*
 * Wraps an exception in a new one whose message names the method and lists name='value' argument
 * pairs.
 */
using System;
using System.Linq;
using System.Text;

namespace act_cfg_LocationUpdate
{
	public static class ExceptionsHelper
	{
		public static Exception GenerateExceptionStackTrace(Exception ex, String methodName, params string[] nameValueArgumentList) {

			try {
				StringBuilder sb = new StringBuilder ("");
				// Arguments are read in name, value pairs; an odd count reads past the end, and
				// the catch then returns ex unwrapped.
				for (int i = 0; i < nameValueArgumentList.Count (); i = i + 2) {
					sb.Append (nameValueArgumentList [i] + "='" + nameValueArgumentList [i + 1] + "', ");
				}
		
				string argumentText = sb.Length >= 2 ? sb.ToString ().Substring (0, sb.Length - 2) : "";
				Exception newException = new Exception (methodName + "( " + argumentText + " )", ex);
				return newException;
			}
			catch {
				return ex;
			}
		}

	}
}
