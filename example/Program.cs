// The engine's host part for the scripts: starts a scene (MainMenu unless one is named) and runs
// the commands typed on standard input until it ends.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host();
        host.Execute("load " + (args.Length > 0 ? args[0] : "MainMenu"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
    }
}
