// The start: does the host's part. Usage: dotnet run --project example -- [--hard] [--screen WxH] [SceneName]
// then commands on standard input, one a line (see Game.Command).
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            bool hard = false;
            int width = 1920, height = 1080;
            string scene = "Scene1";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--hard") hard = true;
                else if (args[i] == "--screen")
                {
                    string[] size = args[++i].Split('x');
                    width = int.Parse(size[0]);
                    height = int.Parse(size[1]);
                }
                else scene = args[i];
            }
            Game.Start(scene, hard, width, height);
            string line;
            while ((line = Console.ReadLine()) != null) Game.Command(line);
        }
    }
}
