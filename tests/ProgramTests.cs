using System;
using System.IO;
using Xunit;

namespace UnpackMicrosoftSources {
	public class ProgramTests {
		// Runs the program as a user starts it, through its entry point, and returns what it printed.
		private static string Run(params string[] args) {
			TextWriter old = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				typeof(UnpackSource).Assembly.EntryPoint.Invoke(null, new object[] { args });
			}
			finally {
				Console.SetOut(old);
			}
			return output.ToString();
		}

		[Fact]
		public void OneArgumentPrintsSyntaxAndReadsNothing() {
			string output = Run("no-such-input.tmp");
			Assert.Contains("Syntax:", output);
			Assert.DoesNotContain("Reading", output);
		}
	}
}
