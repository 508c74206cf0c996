// The example host: reads commands from standard input, one a line, and plays them on the scenes.
using System;

namespace Example
{
	public static class Program
	{
		public static void Main()
		{
			Host host = new Host(Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null)
				host.Run(line);
		}
	}
}
