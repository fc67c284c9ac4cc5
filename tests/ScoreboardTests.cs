/*
 * Drives ScoreUI's global leaderboard against a ScoreboardServer on a free loopback port. The
 * constructor signs "Ann" in through the STEAM_USER variable to learn her id, then writes 28 score
 * rows to scores.json. It starts the server and points SCOREBOARD_URL at it. Each test signs in or
 * stays anonymous, then calls FillScoresGlobal or a scroll method, and calls Wait so frames run
 * until the spinner goes off before any assert. Dispose stops the server and clears both variables
 * before the base class deletes the data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The leaderboard as ProgressUI drives it, against the server stand-in on a free loopback port.
/// Endless holds P0..P24 (1000 down to 760) and Ann's 865 (rank 15) and 775 (rank 25): 27 rows.
/// </summary>
public class ScoreboardTests : SceneTest, IDisposable
{
  /// <summary>
  /// xUnit creates a new instance for each test, so each test gets its own server and port.
  /// </summary>
  private readonly ScoreboardServer _server = new ScoreboardServer();
  private readonly ScoreUI _scores;

  public ScoreboardTests()
  {
    Environment.SetEnvironmentVariable("STEAM_USER", "Ann");
    SteamAPI.Init();
    // Ann's rows use the signed-in player's id. The server compares the id in the query with this
    // value to mark rows as self.
    string ann = SteamUser.GetSteamID().ToString();
    // P0 to P24 score 1000 - 10i, so from 1000 down to 760. Ann's 865 falls between P13 (870) and
    // P14 (860), at sorted index 14 (rank 15). Her 775 falls between P22 and P23, at index 24
    // (rank 25). The Scavenger row is dropped by the server's mode filter.
    var rows = Enumerable.Range(0, 25)
      .Select(i => new { mode = "Endless", id = "p" + i, name = "P" + i, score = 1000 - 10 * i, time = 1700000000L + i })
      .Append(new { mode = "Endless", id = ann, name = "Ann", score = 865, time = 1700000100L })
      .Append(new { mode = "Endless", id = ann, name = "Ann", score = 775, time = 1700000200L })
      .Append(new { mode = "Scavenger", id = "z", name = "Zed", score = 5000, time = 1700000300L });
    Directory.CreateDirectory(dataPath);
    string file = Path.Combine(dataPath, "scores.json");
    // The server reads this with the Web defaults, which match property names without regard to
    // case, so the lowercase names bind to Entry.
    File.WriteAllText(file, JsonSerializer.Serialize(rows));
    int port = FreePort();
    _server.Start(port, file);
    // Set only after Start, so the URL names a port that is already listening.
    Environment.SetEnvironmentVariable("SCOREBOARD_URL", "http://localhost:" + port);

    GameObject row = Host.Build<ScoreRowUI>().gameObject;
    _scores = Host.Build<ScoreUI>(s =>
    {
      s.rowPrefab = row;
      s.rowCount = 10;
      s.rowCurrent = new Color(1f, 0f, 0f);
    });
  }

  /// <summary>
  /// Stops the listener so the server's accept loop returns, and clears both variables so later
  /// tests don't inherit them. It then calls SceneTest's Dispose to delete the data folder.
  /// </summary>
  void IDisposable.Dispose()
  {
    _server.Stop();
    Environment.SetEnvironmentVariable("STEAM_USER", null);
    Environment.SetEnvironmentVariable("SCOREBOARD_URL", null);
    Dispose();
  }

  /// <summary>
  /// Port 0 makes the OS pick a free port, which is read back and released so the server can bind
  /// it. The failure test uses a second call to get a port that nothing listens on.
  /// </summary>
  private static int FreePort()
  {
    TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    int port = ((IPEndPoint)listener.LocalEndpoint).Port;
    listener.Stop();
    return port;
  }

  /// <summary>
  /// A null user means anonymous. The frame lets the new SteamManager run its sign-in work.
  /// </summary>
  private static void SignIn(string user)
  {
    Environment.SetEnvironmentVariable("STEAM_USER", user);
    Host.Build<SteamManager>();
    Host.Frame();
  }

  /// <summary>Runs frames until the request in flight has answered.</summary>
  private void Wait()
  {
    // Polls up to 500 times, sleeping 10 ms and running a frame each time. If the spinner is still
    // on after that, the assert after the loop fails.
    for (int i = 0; i < 500 && _scores.loadingSpinner.activeSelf; i++)
    {
      Thread.Sleep(10);
      Host.Frame();
    }
    Assert.False(_scores.loadingSpinner.activeSelf);
  }

  private ScoreRowUI[] Rows =>
    Enumerable.Range(0, _scores.rowRoot.childCount).Select(i => _scores.rowRoot.GetChild(i).GetComponent<ScoreRowUI>()).ToArray();

  /// <summary>
  /// Joins one text field of every row in child order, so a whole column compares as one string.
  /// </summary>
  private string Column(Func<ScoreRowUI, TextMeshProUGUI> text) => string.Join(" ", Rows.Select(r => text(r).text));

  private void AssertArrows(bool up, bool down)
  {
    Assert.All(_scores.scrollUp, b => Assert.Equal(up, b.button.interactable));
    Assert.All(_scores.scrollDown, b => Assert.Equal(down, b.button.interactable));
  }

  [Fact]
  public void AnonymousHomeShowsTheFirstPageAndScrollingWalksThePages()
  {
    SignIn(null);
    _scores.FillScoresGlobal("Endless", GlobalScorePosition.Home, 0);
    Wait();
    // Anonymously, no id is sent and Home is expected to show the first page of ranks 1 to 10.
    Assert.Equal("1 2 3 4 5 6 7 8 9 10", Column(r => r.rank));
    Assert.Equal("P0 P1 P2 P3 P4 P5 P6 P7 P8 P9", Column(r => r.heading));
    Assert.Equal("Display Name", _scores.rowTitle.text);
    AssertArrows(false, true);
    // On the first page the up arrows are disabled and ScrollGlobalUp is expected to return false.
    Assert.False(_scores.ScrollGlobalUp());

    Assert.True(_scores.ScrollGlobalDown());
    Wait();
    Assert.Equal("11 12 13 14 15 16 17 18 19 20", Column(r => r.rank));
    // Page 1 covers sorted indices 10 to 19, so Ann's 865 is row 4. Since no player is signed in,
    // her row is plain SmallCaps, not bold.
    Assert.Equal("P10 P11 P12 P13 Ann P14 P15 P16 P17 P18", Column(r => r.heading));
    Assert.Equal(FontStyles.SmallCaps, Rows[4].heading.fontStyle);
    AssertArrows(true, true);

    _scores.ScrollGlobalDown();
    Wait();
    // Page 2 holds the last 7 of the 27 rows, so the last three rows show "--" and scrolling down
    // is refused.
    Assert.Equal("21 22 23 24 25 26 27 -- -- --", Column(r => r.rank));
    Assert.Equal("P19 P20 P21 P22 Ann P23 P24 -- -- --", Column(r => r.heading));
    AssertArrows(true, false);
    Assert.False(_scores.ScrollGlobalDown());

    Assert.True(_scores.ScrollGlobalUp());
    Wait();
    Assert.Equal("P10", Rows[0].heading.text);
    AssertArrows(true, true);
  }

  /// <summary>Awaits the sign-in work (Platform/SteamManager).</summary>
  [Fact]
  public void HomeShowsASignedInPlayersPageWithTheirBestScoreHighlighted()
  {
    // With Ann signed in, the server finds her first row in the best-first order at index 14, so
    // Home opens page 14 / 10 = 1. That page starts at rank 11 with her 865 in row 4.
    SignIn("Ann");
    _scores.FillScoresGlobal("Endless", GlobalScorePosition.Home, 0);
    Wait();
    Assert.Equal("11", Rows[0].rank.text);
    Assert.Equal("Ann", Rows[4].heading.text);
    // The self row takes the rowCurrent colour and a bold score, while its neighbour stays
    // SmallCaps.
    Assert.Equal(new Color(1f, 0f, 0f), Rows[4].background.color);
    Assert.Equal(FontStyles.Bold | FontStyles.SmallCaps, Rows[4].score.fontStyle);
    Assert.Equal(FontStyles.SmallCaps, Rows[3].score.fontStyle);
    AssertArrows(true, true);

    // On page 2 her 775 is at index 24, again row 4, and it is also marked self.
    _scores.ScrollGlobalDown();
    Wait();
    Assert.Equal("Ann", Rows[4].heading.text);
    Assert.Equal(FontStyles.Bold | FontStyles.SmallCaps, Rows[4].score.fontStyle);
  }

  [Fact]
  public void WithNoServerTheSpinnerGivesWayToTheFailedMessage()
  {
    SignIn(null);
    // Points the URL at a port with no listener, so the request is expected to fail.
    Environment.SetEnvironmentVariable("SCOREBOARD_URL", "http://localhost:" + FreePort());
    _scores.FillScoresGlobal("Endless", GlobalScorePosition.Home, 0);
    // The spinner is on right after the call, before any frame has run.
    Assert.True(_scores.loadingSpinner.activeSelf);
    Wait();
    Assert.True(_scores.loadingFailed.activeSelf);
    // On failure all ten rows show dashes and both arrows are disabled.
    Assert.Equal("-- -- -- -- -- -- -- -- -- --", Column(r => r.rank));
    AssertArrows(false, false);
  }
}
