// Stand-in for the Unity player program: dotnet run --project stubs/Player -- <scenes folder> [<input script>]
// (the script from standard input when none is given).
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: Player <scenes folder> [<input script>]");
                return 2;
            }
            using (var script = args.Length == 2 ? new StreamReader(args[1]) : Console.In)
                Script.Play(args[0], script);
            return 0;
        }
    }
}
