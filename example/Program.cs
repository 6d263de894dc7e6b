using System;
using UnityEngine;

// The player's progress stays in playerprefs.txt between runs.
Host.Start ("playerprefs.txt");
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null)
{
	if (Console.IsInputRedirected)
		Console.WriteLine ("> " + line);
	Host.Do (line);
}
