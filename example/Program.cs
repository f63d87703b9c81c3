using System;
using UnityEngine;

/// <summary>
/// The start: loads Splash, then plays each typed line and prints the screen, until the input
/// ends or the game quits.
/// </summary>
public static class Program {

	public static void Main() {
		Session.Begin();
		Console.WriteLine(Session.Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Session.Apply(line);
			Console.WriteLine(Session.Screen());
		}
	}
}
