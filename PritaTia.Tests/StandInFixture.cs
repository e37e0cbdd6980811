using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace PritaTia.Tests
{
	/// <summary>
	/// Starts the stand-in farm agent and PDB servers from stubs/FarmData.json (copied beside the
	/// tests) for the tests of the "stand-in" collection, and stops them after.
	/// </summary>
	public class StandInFixture : IDisposable
	{
		private readonly Process _process;

		public StandInFixture()
		{
			string directory = AppDomain.CurrentDomain.BaseDirectory;
			ProcessStartInfo startInfo = new ProcessStartInfo("mono", "StandInServers.exe FarmData.json")
			{
				WorkingDirectory = directory,
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			_process = Process.Start(startInfo);
			string line = _process.StandardOutput.ReadLine();
			if (line != "ready")
			{
				Dispose();
				throw new InvalidOperationException("The stand-in servers did not start (is one running on port 8889 already?): " + line);
			}
		}

		public void Dispose()
		{
			if (!_process.HasExited)
			{
				_process.Kill();
			}
			_process.WaitForExit();
		}

		/// <summary>Calls a web method as the host does for a request with the given method and gives what it wrote to the response.</summary>
		public static string CallWebMethod(Action call, string httpMethod = "GET")
		{
			StringWriter writer = new StringWriter();
			HttpContext.Current = new HttpContext(new WorkerRequest(httpMethod, writer));
			call();
			HttpContext.Current.Response.Flush();
			return writer.ToString();
		}

		private class WorkerRequest : SimpleWorkerRequest
		{
			private readonly string _httpMethod;

			public WorkerRequest(string httpMethod, TextWriter output)
				: base("/", AppDomain.CurrentDomain.BaseDirectory, "", "", output)
			{
				_httpMethod = httpMethod;
			}

			public override string GetHttpVerbName()
			{
				return _httpMethod;
			}
		}
	}

	[CollectionDefinition("stand-in")]
	public class StandInCollection : ICollectionFixture<StandInFixture>
	{
	}
}
