using System;

// Starts the player and hands it each line of standard input; quits at the end of input.
public static class Program {
	public static void Main() {
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Host.Do(line);
		}
	}
}
