using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using ibex4.logging;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.commandline
{
	/// <summary>
	/// The command-line tests change process-wide state (the program's static options, the current
	/// directory, the console and the shared logger), so they run alone, after the other tests.
	/// </summary>
	[CollectionDefinition("command line", DisableParallelization = true)]
	public class CommandLineCollection
	{
	}

	/// <summary>
	/// Runs the program's Main as a user runs `ibex args...`, in a folder of its own, and gives back
	/// what it printed. Main keeps its options in static fields that it never resets, so they are set
	/// back to their initial values before each run; the logger's handlers and level, the console and
	/// the current directory are put back after it.
	/// </summary>
	public sealed class Cli : IDisposable
	{
		/// <summary>
		/// throwOnError is true, so a missing or renamed program class fails the first use of Cli
		/// rather than giving a null Type.
		/// </summary>
		static readonly Type program = Type.GetType("Ibex.IbexTester, ibex", true);
		/// <summary>
		/// Private logger fields read by reflection; if they are renamed, GetField gives null and
		/// every run throws.
		/// </summary>
		static readonly FieldInfo handlersField = typeof(Logger).GetField("_handlers", BindingFlags.NonPublic | BindingFlags.Instance);
		static readonly FieldInfo levelField = typeof(Logger).GetField("logLevel", BindingFlags.NonPublic | BindingFlags.Instance);

		static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

		/// <summary>
		/// The values are taken once, before the first run, so every run starts from the program's
		/// initial options.
		/// </summary>
		static Cli()
		{
			foreach (FieldInfo f in program.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				// Readonly fields cannot be set back and constants have no storage, so only these
				// are restored.
				if (!f.IsInitOnly && !f.IsLiteral)
				{
					initialStatics[f] = f.GetValue(null);
				}
			}
		}

		public readonly string dir;

		/// <summary>what the last run printed</summary>
		public string printed = "";

		public Cli()
		{
			dir = Path.Combine(Path.GetTempPath(), "ibex-cli-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		public string path(string name)
		{
			return Path.Combine(dir, name);
		}

		public string write(string name, string text)
		{
			string p = path(name);
			Directory.CreateDirectory(Path.GetDirectoryName(p));
			File.WriteAllText(p, text);
			return p;
		}

		/// <summary>runs Main with the arguments; returns what it wrote to the console (out and error)</summary>
		public string run(params string[] args)
		{
			foreach (var initial in initialStatics)
			{
				initial.Key.SetValue(null, initial.Value);
			}
			Logger logger = Logger.getLogger();
			System.Collections.IList list = (System.Collections.IList)handlersField.GetValue(logger);
			List<object> handlers = new List<object>();
			foreach (object h in list)
			{
				handlers.Add(h);
			}
			list.Clear(); // taken out without closing them: Main's clearHandlers would close them
			object level = levelField.GetValue(logger);
			string current = Directory.GetCurrentDirectory();
			TextWriter stdout = Console.Out;
			TextWriter stderr = Console.Error;
			StringWriter output = new StringWriter();
			// One synchronized writer serves out and error, so lines keep the order they were
			// printed in, even under -mt.
			TextWriter synced = TextWriter.Synchronized(output);
			Console.SetOut(synced);
			Console.SetError(synced);
			try
			{
				// Relative names in the arguments resolve inside this run's own folder.
				Directory.SetCurrentDirectory(dir);
				MethodInfo main = program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
				// Main runs on a pool thread so the 60-second wait can fail the test instead of
				// blocking it; if Main throws, Wait rethrows it wrapped.
				Task task = Task.Run(() => main.Invoke(null, new object[] { args }));
				Assert.True(task.Wait(TimeSpan.FromSeconds(60)), "ibex " + string.Join(" ", args) + " did not finish");
			}
			finally
			{
				Console.SetOut(stdout);
				Console.SetError(stderr);
				Directory.SetCurrentDirectory(current);
				// This drops the handlers Main added, such as the -logfile one, before the saved
				// ones go back.
				logger.clearHandlers();
				foreach (object h in handlers)
				{
					logger.addHandler((Handler)h);
				}
				levelField.SetValue(logger, level);
			}
			printed = output.ToString();
			return printed;
		}

		/// <summary>the PDF file of the folder, read back</summary>
		public Pdf pdf(string name)
		{
			string file = path(name);
			Assert.True(File.Exists(file), name + " was not written; the program printed:\n" + printed);
			return new Pdf(File.ReadAllBytes(file));
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(dir, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
