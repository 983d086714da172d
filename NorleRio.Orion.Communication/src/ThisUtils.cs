/*
 * Looks up localized resource strings, formatting them with any supplied arguments, and converts
 * an arbitrary object into a string array.
 */
using System;
using System.Resources;

namespace NorleRio.Orion.Communication {
	internal static class ThisUtils {
		
		private static ResourceManager _resourceManager = null;
		
		public static string GetResourceString(string name, params object[] args) {
			String formatStr = ThisResourceManager.GetString(name);
			// Formats only when arguments were passed and the looked-up string is non-empty;
			// otherwise the raw template, or null for an unknown name, comes back with its braces
			// left literal.
			return (!((args == null) || ((args.Length <= 0) || (formatStr == null))) && (formatStr.Length > 0)) ? string.Format(formatStr, args): formatStr;
		}
		
		public static ResourceManager ThisResourceManager {
			get {
				// Resolved on first access and cached afterwards.
				if((_resourceManager == null)) {
					_resourceManager = NorleRio.Orion.Communication.Properties.Resources.ResourceManager;
				}
				return _resourceManager;
			}
		}
		
		public static string[] ObjectToStrings(Object obj) {
			string[] temp = null;
			if ((obj != null)) {
				// A string array is returned as the same instance, not copied.
				if ((obj is string[])) {
					temp = ((string[])(obj));
				} else {
					if ((obj is object[])) {
						object[] objects = ((object[])(obj));
						temp = new string[objects.Length];
						for (int i = 0; (i < objects.Length); i = (i + 1)) {
							temp[i] = objects[i].ToString();
						}
					} else {
						temp = new string[1];
						temp[0] = obj.ToString();
					}
				}
			}
			// Null input yields null rather than an empty array.
			return temp;
		}
	}
}
