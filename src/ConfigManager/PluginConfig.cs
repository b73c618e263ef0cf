/*
 * Carries the extended-logging switch, which is false unless the host sets it.
 */
namespace ConfigManager
{
	public class PluginConfig
	{
		public bool IsEnabledExtendedLogging { get; set; }
	}
}
