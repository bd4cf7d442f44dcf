// The start: opens scenes_start, or the scene named on the command line, then reads typed commands
// from standard input and prints the screen after each.
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Engine.Echo = true;
			Console.WriteLine(string.Format(Host.Help, string.Join(", ", Scenes.Names)));
			Host.Setup(args.Length > 0 ? args[0] : Scenes.Start);
			Host.Seconds(1f);
			Console.Write(Screen.Show());
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0)
				{
					Console.WriteLine("> " + line.Trim());
					Console.Write(Host.Run(line));
				}
			}
		}
	}
}
