using System;
using System.Threading;
using UnityEngine;

// Runs the game in a terminal at about 60 frames a second until Application.Quit.
Scenes.Load(0);
while (Application.isPlaying)
{
    while (Console.KeyAvailable) Scenes.Key(Console.ReadKey(true).KeyChar);
    Console.Write("\r\x1b[K");
    Engine.Frame(1f / 60);
    Console.Write(Scenes.Status());
    Thread.Sleep(1000 / 60);
}
Console.WriteLine();
