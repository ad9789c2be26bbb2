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

		// Unpacks the lines with the string "/SRC/" from a fresh working folder root/work.
		private static string Unpack(string root, params string[] lines) {
			string work = Path.Combine(root, "work");
			Directory.CreateDirectory(work);
			string input = Path.Combine(root, "in.tmp");
			File.WriteAllLines(input, lines);
			string old = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(work);
			try {
				return Run(input, "/SRC/");
			}
			finally {
				Directory.SetCurrentDirectory(old);
			}
		}

		[Fact]
		public void OneArgumentPrintsSyntaxAndReadsNothing() {
			string output = Run("no-such-input.tmp");
			Assert.Contains("Syntax:", output);
			Assert.DoesNotContain("Reading", output);
		}

		[Fact]
		public void UnpackWritesEachFileUnderItsFolders() {
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string output = Unpack(root, "header", "x,/SRC/a/b/Deep.cs/1/Deep.cs,y", "deep", "see /SRC/, here", "x,/SRC/Top.cs/1/Top.cs,y", "top 1", "top 2");
			string work = Path.Combine(root, "work");
			Assert.Equal(new[] { "deep", "see /SRC/, here" }, File.ReadAllLines(Path.Combine(work, "a", "b", "Deep.cs")));
			Assert.Equal(new[] { "top 1", "top 2" }, File.ReadAllLines(Path.Combine(work, "Top.cs")));
			Assert.Contains("a/b/Deep.cs", output);
			Directory.Delete(root, true);
		}

		[Fact]
		public void UnpackSkipsPathOutsideWorkingDirectory() {
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string output = Unpack(root, "x,/SRC/../evil/Bad.cs/1/Bad.cs,y", "bad", "x,/SRC/Good.cs/1/Good.cs,y", "good");
			Assert.Contains("Skipped", output);
			string[] files = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			Assert.Equal(new[] { Path.Combine(root, "in.tmp"), Path.Combine(root, "work", "Good.cs") }, files);
			Assert.Equal(new[] { "good" }, File.ReadAllLines(Path.Combine(root, "work", "Good.cs")));
			Directory.Delete(root, true);
		}
	}
}
