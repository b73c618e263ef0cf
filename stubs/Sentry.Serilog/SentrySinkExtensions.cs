// Stand-in for the Sentry.Serilog package, which no registry here serves.
using Sentry.Serilog;
using Serilog.Configuration;
using System;

namespace Serilog
{
	public static class SentrySinkExtensions
	{
		public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerSinkConfiguration, Action<SentrySerilogOptions> configureOptions)
		{
			var options = new SentrySerilogOptions();
			configureOptions(options);
			return loggerSinkConfiguration.Sink(new SentrySink(options));
		}
	}
}
