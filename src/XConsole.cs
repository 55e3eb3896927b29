/*
 * Wraps the process console for scripts, which receive an instance under the name Console; Error
 * prints on a red background and then puts back the previous background color.
 */
using System;

namespace XModify
{
    public class XConsole
    {
        public void Write(string message) { Console.Write(message); }
        public void WriteLine(string message) { Console.WriteLine(message); }
        public void Log(object o)
        {
          Console.WriteLine(o);
        }
        public void Error(object o)
        {
            // Saved first so later console output keeps the caller's color rather than staying
            // red.
            var back=Console.BackgroundColor;
            Console.BackgroundColor = ConsoleColor.Red;
            Console.WriteLine(o);
            Console.BackgroundColor = back;
        }
        public void Pause()
        {
            Console.WriteLine("please enter any key to continue...");
            Console.ReadKey();
        }
    }
}
