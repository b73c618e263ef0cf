// Stand-in for the Sentry.Serilog package, which no registry here serves; the Sentry SDK builds and sends the events.
using Serilog.Core;
using Serilog.Events;
using System;

namespace Sentry.Serilog
{
	/// <summary>
	/// Initialises the Sentry SDK with its options and closes it on Dispose, which sends what it captured.
	/// </summary>
	internal class SentrySink : ILogEventSink, IDisposable
	{
		private readonly SentrySerilogOptions Options;
		private readonly IDisposable Sdk;

		public SentrySink(SentrySerilogOptions options)
		{
			Options = options;
			Sdk = SentrySdk.Init(options);
		}

		public void Emit(LogEvent logEvent)
		{
			var message = logEvent.RenderMessage();
			var level = ToSentryLevel(logEvent.Level);

			if (logEvent.Level >= Options.MinimumEventLevel)
			{
				SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
			}

			if (logEvent.Level >= Options.MinimumBreadcrumbLevel)
			{
				// BreadcrumbLevel runs one below SentryLevel, from Debug (-1) to Fatal (3).
				SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)((int)level - 1));
			}
		}

		public void Dispose()
		{
			Sdk.Dispose();
		}

		private static SentryLevel ToSentryLevel(LogEventLevel level)
		{
			switch (level)
			{
				case LogEventLevel.Fatal:
					return SentryLevel.Fatal;
				case LogEventLevel.Error:
					return SentryLevel.Error;
				case LogEventLevel.Warning:
					return SentryLevel.Warning;
				case LogEventLevel.Information:
					return SentryLevel.Info;
				default:
					return SentryLevel.Debug;
			}
		}
	}
}
