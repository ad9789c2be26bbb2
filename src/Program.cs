/*
 * Prints a banner, then hands the input file and the marker string to UnpackSource.Go, or prints
 * usage when fewer than two arguments are given.
 */
using System;

namespace UnpackMicrosoftSources {
	class Program {
		static void Main(string[] args) {
			Console.WriteLine("Unpack Microsoft Sources");
			Console.WriteLine("(C) 2009, Jane Sample, http://www.tool-author.example");
			Console.WriteLine("Small tool to unpack a Microsoft Source tmp File to it's (close to) original file system structure.");

			// Any arguments after the second are ignored.
			if (args.Length< 2) {
				Console.WriteLine("Syntax:");
				Console.WriteLine();
				Console.WriteLine("UnpackMicrosoftSources <Input-Source-Filename> <\"To-Be-Removed-String\">");


			}
			else {
				UnpackSource usource = new UnpackSource();
				usource.Go(args[0], args[1]);
			}


		}



	}
}
