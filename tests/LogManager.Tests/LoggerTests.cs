/*
 * Checks that Logger writes each call's entry, tagged INF, WRN or ERR, into a dated file in the
 * logs folder, that exception entries carry the exception and its stack, that 1000 concurrent
 * loggers lose no entry, and that extended logging still writes the file. Each test searches the
 * shared file for a GUID message of its own.
 */
using ConfigManager;
using ConfigManager.Helpers;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace LogManager.Tests
{
	/// <summary>
	/// One class, so that no two tests change ConfigStorage at once.
	/// </summary>
	public class LoggerTests
	{
		private readonly string Message = Guid.NewGuid().ToString();

		public LoggerTests()
		{
			// xUnit builds a new instance per test, so this resets the static flag that another
			// test turns on.
			ConfigStorage.PluginConfig = null;
		}

		[Theory]
		[InlineData(nameof(ILogger.Info), "INF")]
		[InlineData(nameof(ILogger.Warning), "WRN")]
		[InlineData(nameof(ILogger.Error), "ERR")]
		[InlineData("ErrorWithException", "ERR")]
		public void EachCallWritesItsEntryToTheDayFile(string call, string level)
		{
			ILogger logger = new Logger("Tests");
			switch (call)
			{
				case nameof(ILogger.Info):
					logger.Info(Message);
					break;
				case nameof(ILogger.Warning):
					logger.Warning(Message);
					break;
				case nameof(ILogger.Error):
					logger.Error(Message);
					break;
				default:
					try
					{
						throw new InvalidOperationException(Message);
					}
					catch (InvalidOperationException ex)
					{
						logger.Error(ex, Message);
					}
					// The exception's type, message and first "at" frame must follow the entry
					// line.
					Assert.Matches($@"\[ERR\] {Message}\r?\nSystem.InvalidOperationException: {Message}\r?\n +at ", ReadDayFile());
					break;
			}

			Assert.Contains($"[{level}] {Message}", ReadDayFile());
		}

		[Fact]
		public async Task LoggersWritingAtOnceLoseNoEntry()
		{
			// Own threads rather than the pool's few, so that many calls overlap.
			await Task.WhenAll(Enumerable.Range(0, 1000).Select(i => Task.Factory.StartNew(() => new Logger("Tests").Info(Message), TaskCreationOptions.LongRunning)));

			// Splitting on the message gives one piece more than its occurrences, so 1000 entries
			// give 1001 pieces.
			Assert.Equal(1000, ReadDayFile().Split(Message).Length - 1);
		}

		[Fact]
		public void ExtendedLoggingStillWritesTheDayFile()
		{
			ConfigStorage.PluginConfig = new PluginConfig { IsEnabledExtendedLogging = true };
			ConfigStorage.PayMeConfig = new PayMeConfig();

			new Logger("Tests").Error(Message);

			Assert.Contains($"[ERR] {Message}", ReadDayFile());
		}

		private static string ReadDayFile()
		{
			var processName = Process.GetCurrentProcess().ProcessName;
			// The file is named from today's day-month-year date and the current process name.
			return File.ReadAllText(Path.Combine(PathHelper.ServiceLogsFolderPath, $"{DateTime.Now:dd-MM-yyyy}_{processName}.log"));
		}
	}
}
