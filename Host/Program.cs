using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameHost.Run(Console.In, Console.Out, args);
            return 0;
        }
    }
}
