// Stand-in for the maker's updater (AutoUpdate.exe) and its update server, which can't be had:
// it only appends a line to AutoUpdate.log beside itself, to show that it ran, and exits.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdate.log"), DateTime.Now.ToString("s") + " AutoUpdate started" + Environment.NewLine);
    }
}
