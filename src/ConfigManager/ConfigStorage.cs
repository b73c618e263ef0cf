namespace ConfigManager
{
	/// <summary>
	/// Filled by the program that uses the library; either config may stay null.
	/// </summary>
	public static class ConfigStorage
	{
		public static PluginConfig PluginConfig { get; set; }
		public static PayMeConfig PayMeConfig { get; set; }
	}
}
