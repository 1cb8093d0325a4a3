// Stand-in of the browser page with the Silverlight plug-in: reads the user's commands, one a line, until the end
// of standard input (see README.md for the commands).
namespace SilverlightHost
{
    public static class Program
    {
        public static void Main()
        {
            using (var page = new Page(() => new Webgame.App(), Console.Out))
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    try { page.Run(line); }
                    catch (InvalidOperationException e) { Console.WriteLine("error: " + (e.InnerException ?? e)); }
                }
            }
        }
    }
}
