// Stand-in for the game's 261UDPInterface.exe, which is no part of this project:
// shows the arguments that the launcher starts it with.
using System;

namespace cs261launcher
{
    class Program
    {
        static void Main(string[] args)
        {
            foreach (String arg in args)
            {
                Console.WriteLine(arg);
            }
            Console.ReadLine();
        }
    }
}
