/*
 * Reads an optional leading "--extended" flag, fills both configs in ConfigStorage, logs the
 * remaining arguments at info, warning and error level and once with a caught exception, then
 * prints the logs folder path.
 */
using ConfigManager;
using ConfigManager.Helpers;
using LogManager;
using System;
using System.Linq;

namespace Example
{
	/// <summary>
	/// Does the host's part: fills ConfigStorage, then logs its arguments through each ILogger call.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			// Only the first argument is taken as the flag; "--extended" anywhere else is logged
			// as text.
			var extended = args.Length > 0 && args[0] == "--extended";
			ConfigStorage.PluginConfig = new PluginConfig { IsEnabledExtendedLogging = extended };
			ConfigStorage.PayMeConfig = new PayMeConfig { Server = "https://payme.example", CashRegisterId = "1" };

			// Drops the flag from the message; with no other arguments the message is empty.
			var message = string.Join(" ", args.Skip(extended ? 1 : 0));
			ILogger logger = new Logger("Example");
			logger.Info(message);
			logger.Warning(message);
			logger.Error(message);
			try
			{
				throw new InvalidOperationException(message);
			}
			catch (InvalidOperationException ex)
			{
				logger.Error(ex, message);
			}

			Console.WriteLine(PathHelper.ServiceLogsFolderPath);
		}
	}
}
