/*
 * Collects shared constants: the default system path, product identity and version, screen keys
 * used to resolve views, messenger tokens and the PATH variable name.
 */
using System;
using System.Windows;
using Eveditor.Helpers;

namespace Eveditor
{
	public static class Wellknown
	{
		public static class Defaults
		{
			/// <summary>
			/// Three entries, each ending in a semicolon followed by a line break.
			/// </summary>
			public const string SystemPath = "%SystemRoot%\\system32;\n%SystemRoot%;\n%SystemRoot%\\System32\\Wbem;";
		}

		public static class Product
		{
			public const string ProductName = "Windows Environment Variables Editor";
			public const string ShortName = "Eveditor";
			public const string FullName = ProductName;

			public const string ProductCompany = "Example Software";
			public const string ProductCopyright = "© 2011-2014 " + ProductCompany;

			/// <summary>
			/// Built from StringVersion, the value update checks compare against; declaring that
			/// constant further down is fine because constants are resolved at compile time.
			/// </summary>
			public static Version Version = new Version(StringVersion);

			public const string ProductVersion = "1.5.0.194";
			public const string FullProductVersion = "1.5.0.194, Release, 4e2090d7a4de:2014-05-09";
			public const string StringVersion = "1.5.0.0";
			public const string FileVersion = "1.5.0.194";
			public const string Configuration = "Release";
		}

		public static class Screens
		{
			/// <summary>
			/// Lowercase keys; Shell uses them to look up views and to check requested start
			/// screens.
			/// </summary>
			public const string Shell = "shell";
			public const string Screen = "screen";
			public const string SystemVariables = "system";
			public const string UserVariables = "user";
			public const string Settings = "settings";
			public const string About = "about";
			public const string SystemPathEditor = "systempath";
			public const string UserPathEditor = "userpath";
		}

		public static class Tokens
		{
			/// <summary>
			/// Messenger tokens that route a message to the handlers registered under the same
			/// token.
			/// </summary>
			public const string AutoUpdate = "AutoUpdate";
			public const string ManualUpdate = "ManualUpdate";
			public const string RestartElevated = "RestartElevated";
		}

		public static class Variables
		{
			public const string Path = "PATH";
		}
	}
}
