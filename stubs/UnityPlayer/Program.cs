// The start: does the host's part that the Unity player does for the game. It instantiates the
// first scene's root (the prefab Main), then reads one command a line from standard input and
// prints the screen after each (see the README for the commands).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Main()
    {
        Host.Start("Main");
        Console.WriteLine(Host.Screen());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', 2);
            string[] args = a.Length > 1 ? a[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (a[0])
                {
                    case "": continue;
                    case "frame": Host.Frame(args.Length > 0 ? int.Parse(args[0]) : 1); break;
                    case "wait": Host.Wait(F(args[0])); break;
                    case "click": Host.Click(a[1]); break;
                    case "slide": Host.Slide(F(args[0])); break;
                    case "tap": Host.Tap(F(args[0]), F(args[1])); break;
                    case "drag": Host.Drag(F(args[0]), F(args[1]), F(args[2]), F(args[3])); break;
                    case "hit": Host.Hit(a[1]); break;
                    case "trigger": Host.Trigger(args[0], args[1]); break;
                    case "key": Host.Key(args[0]); break;
                    case "screen": break;
                    case "scene": Console.WriteLine(Host.Scene()); continue;
                    case "quit": return;
                    default: Console.WriteLine("unknown command " + a[0]); continue;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command: " + e.Message);
                continue;
            }
            Console.WriteLine(Host.Screen());
        }
    }
}
