using System.Diagnostics;

namespace Vallator
{
	/// <summary>
	/// Writes trace messages at the level its switch allows.
	/// </summary>
	public interface ITracer
	{
		TraceSwitch TraceSwitch { get; }
		void WriteLine(string category, string message);
	}
}
