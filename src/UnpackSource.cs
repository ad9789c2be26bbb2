/*
 * Splits one text file into many files. A line with the marker and at least two commas starts a
 * new output file; the path comes from its second comma field, with the marker removed. Each later
 * line is copied into that file. Directories and file paths are checked against the working
 * directory before they are created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace UnpackMicrosoftSources {
	public class UnpackSource {
		private static bool IsInsideBase(string candidate) {
			// The trailing separator stops a sibling such as base2 from matching the base prefix.
			string baseDir = System.IO.Path.GetFullPath(".").TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
			return System.IO.Path.GetFullPath(candidate).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}

		private string BuildPath(string[] Path) {
			string _curpath = "." + System.IO.Path.DirectorySeparatorChar;
			foreach (string _dir in Path) {
				_curpath += _dir;

				// The check comes before creation, so a segment like .. returns null and creates
				// nothing outside.
				if (!IsInsideBase(_curpath)) { return null; }
				if (!Directory.Exists(_curpath)) { Directory.CreateDirectory(_curpath); }
				_curpath += System.IO.Path.DirectorySeparatorChar;
			}
			return _curpath;
		}

		public void Go(string InputFilename, string InputFilter) {
			Console.Write("Reading it all in...");
			string[] lines = File.ReadAllLines(InputFilename);
			Console.WriteLine("Done.");
			Console.WriteLine("Parsing...");
			StreamWriter sw = null;
			foreach (string s in lines) {
				if (s.Contains(InputFilter) && s.Split(',').Length > 2) {
					// The header line itself is never written to any file.
					if (sw != null) { sw.Close(); sw = null; }
					// Keeps the text between the first and second comma.
					int fpos = s.IndexOf(',');
					string newpath = s.Remove(0, fpos + 1);
					fpos = newpath.IndexOf(',');
					newpath = newpath.Remove(fpos, newpath.Length - fpos);
					newpath = newpath.Replace(InputFilter, "");
					string filename = newpath.Remove(0, newpath.LastIndexOf('/') + 1);
					// For a newpath of "a/x.cs/1/x.cs": the last slash is at 8 and the filename is
					// 4 characters long, so dpos = 8-2-4 = 2. That leaves "a/", so the path is
					// ["a"].
					int dpos = newpath.LastIndexOf('/') - 2 - filename.Length;
					string[] path = newpath.Remove(dpos, newpath.Length - dpos).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
					Console.WriteLine(newpath.Remove(dpos, newpath.Length - dpos) + filename);
					string dir = BuildPath(path);
					if (dir != null && IsInsideBase(dir + filename)) {
						sw = new StreamWriter(dir + filename, false, System.Text.Encoding.Unicode);
					}
					else {
						Console.WriteLine("Skipped: path lies outside the working directory.");
					}
				}
				else {
					// Lines before the first marker, or after a skipped path, are dropped.
					// A line that holds the string but no second comma names no path and stays text.
					if (sw != null) { sw.WriteLine(s); }
				}
			}
			// The last file has no following header to close it.
			if (sw != null) { sw.Close(); }


		}


	}
}
