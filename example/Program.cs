// The start: loads "Home", then runs one command a line from standard input.
using System;

namespace Example
{
	public static class Program
	{
		public static void Main()
		{
			var host = new Host();
			host.Start();
			Console.WriteLine(host.Show());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "") continue;
				try { Console.WriteLine(host.Execute(line)); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
		}
	}
}
