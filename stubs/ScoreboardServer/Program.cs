// Stand-in for the game's leaderboard server (not the game's server). Usage: <port> <scores.json>
new ScoreboardServer().Start(int.Parse(args[0]), args[1]);
Console.WriteLine("Serving the scores of {0} at http://localhost:{1}/ (Ctrl+C stops)", args[1], args[0]);
Thread.Sleep(Timeout.Infinite);
