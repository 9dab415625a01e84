using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Vallator.Core.CommandLine
{
	/// <summary>
	/// The switches of a command line: "/name", "-name", "/name=value", "/name:value" or "-name value".
	/// The indexer gives a switch's value ("true" for a switch without one), or null when it is absent; names are case-insensitive.
	/// </summary>
	public class CommandLineArguments
	{
		private static readonly Regex Switch = new Regex(@"^(?:--|-|/)([^=:]+)(?:[=:](.*))?$", RegexOptions.Compiled);
		private readonly Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public CommandLineArguments(string[] args)
		{
			string pending = null;
			foreach (string arg in args ?? new string[0])
			{
				Match m = Switch.Match(arg);
				if (m.Success)
				{
					if (pending != null)
						parameters[pending] = "true";
					pending = null;
					string name = m.Groups[1].Value.Trim();
					if (m.Groups[2].Success)
						parameters[name] = m.Groups[2].Value.Trim('"');
					else
						pending = name;
				}
				else if (pending != null)
				{
					parameters[pending] = arg.Trim('"');
					pending = null;
				}
			}
			if (pending != null)
				parameters[pending] = "true";
		}

		/// <summary>
		/// Reads the arguments from a file: one or more command lines, split on white space outside quotes.
		/// </summary>
		public CommandLineArguments(string file)
			: this(Split(File.Exists(file) ? File.ReadAllText(file) : string.Empty))
		{
		}

		public static string[] Split(string commandLine)
		{
			List<string> result = new List<string>();
			foreach (Match m in Regex.Matches(commandLine ?? string.Empty, "(?:\"[^\"]*\"|[^\\s\"])+"))
				result.Add(m.Value);
			return result.ToArray();
		}

		public string this[string name]
		{
			get
			{
				string value;
				return parameters.TryGetValue(name, out value) ? value : null;
			}
		}
	}
}
