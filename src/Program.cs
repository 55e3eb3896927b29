/*
 * Builds the runner, enabling debug only when the first argument is exactly -debug, then starts
 * it.
 */
namespace XModify
{
    class Program
    {
        static void Main(string[] args)
        {
            var main = new XModify();
            if (args.Length>0)
            {
                main.IsDebug = args[0] == "-debug";
            }
            main.Start();
        }
    }
}
