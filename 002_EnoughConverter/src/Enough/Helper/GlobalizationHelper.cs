using System;
using System.Text;
using System.Resources;
using System.Windows;
using System.Reflection;

namespace Enough.Helper
{
	/// <summary>
	/// Retrieves localized resources 
	/// </summary>
	public static class GlobalizationHelper
	{
		private static ResourceManager _resourceLoader;

		/// <summary>
		/// Retrieves the localised resources
		/// </summary>
		/// <param name="resourceName">the resource name</param>
		/// <param name="parameters">optional parameters which are inserted via string.format</param>
		/// <returns>the localized string or null when it is not found</returns>
		public static string Localize( string resourceName, params Object[] parameters )
		{
			// Created lazily on the first call and then shared by all callers for the app's
			// lifetime.
			if (_resourceLoader == null)	
			{
				Type appType = Application.Current.GetType();
				string ns = appType.Namespace;
				// Resources must live in "<App namespace>.Resources.AppResources" in the same
				// assembly as the Application class.
				string baseName = ns + ".Resources.AppResources";
				Assembly assembly = appType.Assembly;
				_resourceLoader = new ResourceManager(baseName, assembly);
			}
			// A missing key gives null, which every caller here treats as "use a built-in English
			// fallback".
			var res = _resourceLoader.GetString(resourceName);
			// Formatting only happens when arguments are given, so a resource containing braces is
			// returned unchanged otherwise.
			if (res != null && parameters != null && parameters.Length > 0)
			{
				res = String.Format(res, parameters);
			}
			
			return res;
		}

	}
}
