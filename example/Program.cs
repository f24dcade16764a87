// Plays the engine's part and no more: creates the LanneBexObject scene object (Awake runs) and
// delivers each line of standard input to it as a console message, the first word naming the
// method and the rest being the payload.
using System;
using UnityEngine;

GameObject receiver = new GameObject("LanneBexObject");
receiver.AddComponent<LanneBexObject>();

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 2);
	if (words[0].Length > 0)
	{
		receiver.SendMessage(words[0], words.Length > 1 ? words[1] : "");
	}
}
