/*
 * Writes log messages for one named module by building a fresh Serilog logger on every call,
 * writing the single event, and then disposing it. Every logger writes to a daily file in the
 * service logs folder, named from the current date and the process name. When the plugin
 * configuration turns on extended logging, the same logger also sends events enriched with module,
 * process and server properties to an HTTP sink, and sends warnings and errors to Sentry. The
 * configuration is read on each call, so changing the extended logging setting takes effect on the
 * next message without a restart.
 */
using ConfigManager.Helpers;
using Sentry.Serilog;
using Serilog;
using Serilog.Events;
using System;
using System.Diagnostics;
using System.IO;

namespace LogManager
{
	public class Logger : ILogger
	{
		private const string PROJECT_PROPERTY_NAME = "project";
		private const string SOURCE_PROPERTY_NAME = "source";
		private const string RELEASE_PROPERTY_NAME = "release";
		private const string RELEASE_TYPE_PROPERTY_NAME = "release_type";

		private const string MODULE_NAME_PROPERTY_NAME = "module_name";
		private const string PAYME_SERVER_PROPERTY_NAME = "PayMe.server";
        private const string PAYME_CASH_REGISTER_ID_PROPERTY_NAME = "PayMe.cash_register_id";

		/// <summary>
		/// Module name given at construction; it is attached as a property and tag only when
		/// extended logging is on.
		/// </summary>
		private readonly string ModuleName;

		public Logger(string moduleName)
		{
			ModuleName = moduleName;
		}

		public void Info(string message)
		{
			// The using block disposes the logger right after its one event and closes its sinks,
			// so nothing stays open between calls.
			using (Serilog.Core.Logger logger = GetSerilogLogger())
			{
				logger.Information(message);
			}
		}

		public void Warning(string message)
		{
			using (Serilog.Core.Logger logger = GetSerilogLogger())
			{
				logger.Warning(message);
			}
		}

		public void Error(string message)
		{
			using (Serilog.Core.Logger logger = GetSerilogLogger())
			{
				logger.Error(message);
			}
		}

		public void Error(Exception ex, string message)
		{
			using (Serilog.Core.Logger logger = GetSerilogLogger())
			{
				logger.Error(ex, message);
			}
		}

		private Serilog.Core.Logger GetSerilogLogger()
		{
			// The process name feeds both the file name and the source property, so different
			// processes sharing the logs folder write to separate files.
			var processName = Process.GetCurrentProcess().ProcessName;

			// Each file is capped at 1 GiB, is not rolled by size or interval, and is shared, so
			// that loggers writing at once each append their entry.
			var loggerConfiguration = new LoggerConfiguration()
				.WriteTo.File(
					Path.Combine
					(
						PathHelper.ServiceLogsFolderPath,
						$"{DateTime.Now:dd-MM-yyyy}_{processName}.log"
					),
					LogEventLevel.Verbose,
					"{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
					null,
					1024 * 1024 * 1024,
					null,
					false,
					true,
					null,
					RollingInterval.Infinite,
					false,
					31
				);

			// A missing plugin configuration makes this test false and leaves only the file sink;
			// because it is checked on every call, later messages follow whatever the storage
			// holds at that time.
			if (ConfigManager.ConfigStorage.PluginConfig?.IsEnabledExtendedLogging == true)
			{
				loggerConfiguration = loggerConfiguration
					.Enrich.WithProperty(PROJECT_PROPERTY_NAME, "iiko-payme")
					.Enrich.WithProperty(SOURCE_PROPERTY_NAME, processName)
					.Enrich.WithProperty(RELEASE_PROPERTY_NAME, "1.1.0.565399447")
					.Enrich.WithProperty(RELEASE_TYPE_PROPERTY_NAME, "official")
					.Enrich.WithProperty(MODULE_NAME_PROPERTY_NAME, ModuleName)
					.Enrich.WithProperty(PAYME_SERVER_PROPERTY_NAME, ConfigManager.ConfigStorage.PayMeConfig?.Server)
					.Enrich.WithProperty(PAYME_CASH_REGISTER_ID_PROPERTY_NAME, ConfigManager.ConfigStorage.PayMeConfig?.CashRegisterId)
					.WriteTo.Http
					(
						"https://logs.example",
						null,
						logEventsInBatchLimit: 1000
					)
					.WriteTo.Sentry
					(
						(SentrySerilogOptions o) =>
						{
							o.Dsn = "https://PUBLIC_KEY@sentry.example/PROJECT_ID";
							o.SendDefaultPii = true;
							o.StackTraceMode = Sentry.StackTraceMode.Enhanced;
							o.Environment = "official";
							o.Release = "1.1.0.565399447";

							// Only Warning, Error and Fatal events reach Sentry, as events or
							// breadcrumbs; Info messages go only to the file and HTTP sinks.
							o.MinimumBreadcrumbLevel = LogEventLevel.Warning;
							o.MinimumEventLevel = LogEventLevel.Warning;

							o.DefaultTags.Add(PROJECT_PROPERTY_NAME, "iiko-payme");
							o.DefaultTags.Add(SOURCE_PROPERTY_NAME, processName);
							o.DefaultTags.Add(RELEASE_PROPERTY_NAME, "1.1.0.565399447");
							o.DefaultTags.Add(RELEASE_TYPE_PROPERTY_NAME, "official");
							o.DefaultTags.Add(MODULE_NAME_PROPERTY_NAME, ModuleName);
							o.DefaultTags.Add(PAYME_SERVER_PROPERTY_NAME, ConfigManager.ConfigStorage.PayMeConfig?.Server);
							o.DefaultTags.Add(PAYME_CASH_REGISTER_ID_PROPERTY_NAME, ConfigManager.ConfigStorage.PayMeConfig?.CashRegisterId);
						}
					);
			}

			return loggerConfiguration.CreateLogger();
		}
	}
}
