// Stand-in for the Sentry.Serilog package, which no registry here serves.
using Serilog.Events;

namespace Sentry.Serilog
{
	/// <summary>
	/// The Sentry SDK's options, with the least levels at which entries become breadcrumbs and events.
	/// </summary>
	public class SentrySerilogOptions : SentryOptions
	{
		public LogEventLevel MinimumBreadcrumbLevel { get; set; }
		public LogEventLevel MinimumEventLevel { get; set; }
	}
}
