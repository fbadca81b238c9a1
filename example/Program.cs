// The start: a launch of the app that loads "Home", then runs one command a line from standard
// input; the end of the input closes the app.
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
			UnityEngine.World.Quit();
		}
	}
}
