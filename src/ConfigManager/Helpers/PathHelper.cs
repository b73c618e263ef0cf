using System;
using System.IO;

namespace ConfigManager.Helpers
{
	public static class PathHelper
	{
		/// <summary>
		/// The folder "Logs" beside the running program; the file sink creates it.
		/// </summary>
		public static string ServiceLogsFolderPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
	}
}
