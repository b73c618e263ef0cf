/*
 * Contract for writing informational, warning and error messages, optionally with an exception.
 */
using System;

namespace LogManager
{
	public interface ILogger
	{
		void Error(Exception ex, string message);
		void Error(string message);
		void Info(string message);
		void Warning(string message);
	}
}
