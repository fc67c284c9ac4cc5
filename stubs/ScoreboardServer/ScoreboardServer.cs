// Stand-in for the game's leaderboard server (not the game's server): holds the scores of a JSON file
// (mode, id, name, score, time) and serves them on loopback a page at a time, best first:
//   GET /scores?mode=M&page=N&id=I    page N of mode M
//   GET /scores/player?mode=M&id=I    the page that holds I's best score
// Both answer {"page": N, "scores": [{"score", "name", "time", "self"}]}; rows of player I are self.
using System.Net;
using System.Text.Json;

public class ScoreboardServer
{
  public const int PageSize = 10;

  public record Entry(string Mode, string Id, string Name, int Score, long Time);

  private static readonly JsonSerializerOptions json = new JsonSerializerOptions(JsonSerializerDefaults.Web);
  private readonly HttpListener _listener = new HttpListener();
  private Entry[] _entries;

  public void Start(int port, string file)
  {
    _entries = JsonSerializer.Deserialize<Entry[]>(File.ReadAllText(file), json);
    _listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
    _listener.Start();
    Task.Run(Serve);
  }

  public void Stop() => _listener.Close();

  private async Task Serve()
  {
    while (true)
    {
      HttpListenerContext context;
      try
      {
        context = await _listener.GetContextAsync();
      }
      catch (Exception) when (!_listener.IsListening)
      {
        return;
      }
      Answer(context.Request, context.Response);
    }
  }

  private void Answer(HttpListenerRequest request, HttpListenerResponse response)
  {
    string id = request.QueryString["id"];
    Entry[] rows = _entries.Where(e => e.Mode == request.QueryString["mode"])
      .OrderByDescending(e => e.Score).ThenBy(e => e.Time).ToArray();
    int page;
    switch (request.Url.AbsolutePath)
    {
      case "/scores":
        page = int.Parse(request.QueryString["page"]);
        break;
      case "/scores/player":
        page = Math.Max(0, Array.FindIndex(rows, e => e.Id == id)) / PageSize;
        break;
      default:
        response.StatusCode = 404;
        response.Close();
        return;
    }
    var scores = rows.Skip(page * PageSize).Take(PageSize)
      .Select(e => new { score = e.Score, name = e.Name, time = e.Time, self = e.Id == id });
    response.ContentType = "application/json";
    response.Close(JsonSerializer.SerializeToUtf8Bytes(new { page, scores }, json), false);
  }
}
