// Stand-in of the game's high-score web server (the real one can't be had): starts the server on 127.0.0.1 and runs until killed.
namespace ScoreServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string seed = Path.Combine(AppContext.BaseDirectory, "seed.xml");
            var server = new Server(seed, port);
            server.Start();
            Console.WriteLine("score server listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
