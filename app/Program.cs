/*
 * Entry point: runs the command-line commands on the arguments, writing to standard output, and
 * returns their result as the exit code.
 */
using System;
using System.IO;

namespace WelreLio.App
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return new Commands(Console.Out).Run(args);
        }
    }
}
