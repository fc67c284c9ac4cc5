// Stand-in for the engine's scene manager and web requests (not the engine). Scenes are not written:
// loading one records its name. A web request hands on to HttpClient.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
  public struct Scene
  {
    public string name;
  }

  public static class SceneManager
  {
    private static string _loaded = "";

    /// <summary>
    /// The new name is active at once, whereas the engine finishes LoadScene in the next frame and
    /// reports the old scene until then.
    /// </summary>
    public static void LoadScene(string sceneName) => _loaded = sceneName;

    public static Scene GetActiveScene() => new Scene { name = _loaded };
  }
}

namespace UnityEngine.Networking
{
  public class DownloadHandler
  {
    public string text { get; internal set; }
  }

  public class UnityWebRequestAsyncOperation : AsyncOperation
  {
    internal Task task;
    public override bool isDone => task.IsCompleted;
  }

  public class UnityWebRequest : System.IDisposable
  {
    public enum Result
    {
      InProgress,
      Success,
      ConnectionError,
      ProtocolError
    }

    private static readonly HttpClient client = new HttpClient();
    private readonly string _url;

    private UnityWebRequest(string url)
    {
      _url = url;
    }

    public Result result { get; private set; }
    public DownloadHandler downloadHandler { get; } = new DownloadHandler();

    public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

    public UnityWebRequestAsyncOperation SendWebRequest()
    {
      return new UnityWebRequestAsyncOperation { task = Send() };
    }

    private async Task Send()
    {
      try
      {
        using HttpResponseMessage response = await client.GetAsync(_url);
        downloadHandler.text = await response.Content.ReadAsStringAsync();
        result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
      }
      catch (HttpRequestException)
      {
        result = Result.ConnectionError;
      }
    }

    public void Dispose()
    {
    }
  }
}
