using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Highscore UI component in charge of most aspects of 
/// rendering highscores received from high score queries, or local
/// high score messages. Implements the Interface for 
/// <see cref="IScoreboardHandler"/>, which performs global high
/// scoreboard offline/online lookups.
/// </summary>
public class ScoreUI : MonoBehaviour, IScoreboardHandler 
{
	#region Scroll

	/// <summary>
	/// Two panels corresponding to the scroll bar for landscape or vertical mode.
	/// </summary>
	[Header( "Scroll" )]
	public GameObject[] scrollFrame;

	/// <summary>
	/// Scroll up button component.
	/// </summary>
	public ButtonUI[] scrollUp;

	/// <summary>
	/// Scroll down button component.
	/// </summary>
	public ButtonUI[] scrollDown;

	#endregion

	#region Rows

	/// <summary>
	/// Loading spinner while connecting to the network to load high scores.
	/// Disappears when highscores are received.
	/// </summary>
	[Header( "Rows" )]
	public GameObject loadingSpinner;

	/// <summary>
	/// "Failed" message component to turn on when no network, or bad query.
	/// </summary>
	public GameObject loadingFailed;

	/// <summary>
	/// High score row prefab to create at startup.
	/// </summary>
	public GameObject rowPrefab;

	/// <summary>
	/// Root gameobject for all the high score rows.
	/// </summary>
	public Transform rowRoot;
	
	/// <summary>
	/// Row tilte component to set to display name for global scoreboard,
	/// and date for local scoreboard.
	/// </summary>
	public TextMeshProUGUI rowTitle;

	/// <summary>
	/// The number of highscores to display.
	/// </summary>
	public int rowCount;

	/// <summary>
	/// The height of each row in the high score list.
	/// </summary>
	public float rowHeight;

	#endregion

	#region Colors

	/// <summary>
	/// Normal odd row color.
	/// </summary>
	[Header( "Colors" )]
	public Color rowOdd;

	/// <summary>
	/// Normal even row color.
	/// </summary>
	public Color rowEven;

	/// <summary>
	/// Highlighted row color when current local/global high score.
	/// </summary>
	public Color rowCurrent;

	/// <summary>
	/// Local scoreboard color for first three rows.
	/// </summary>
	public Color scoreTop;

	/// <summary>
	/// Local/Global current score color.
	/// </summary>
	public Color scoreCurrent;

	/// <summary>
	/// Normal/"Ready" score color.
	/// </summary>
	public Color scoreNormal;

	/// <summary>
	/// Score disabled state color.
	/// </summary>
	public Color scoreEmpty;

	#endregion

	/// <summary>
	/// High score rows created by <see cref="ConstructRows"/>.
	/// </summary>
	private ScoreRowUI[] _scoreRows;

	/// <summary>
	/// Global settings instance.
	/// </summary>
	private Settings _settings;

	/// <summary>
	/// Global stats instance.
	/// </summary>
	private Stats _stats;

	/// <summary>
	/// Current scoreboard loading coroutine.
	/// </summary>
	private Coroutine _coroutine;

	/// <summary>
	/// The last global mode that was requested. The actual current mode
	/// may be different, because the offline dataset is used in place
	/// of certain modes when no network is available.
	/// </summary>
	private string _globalMode;

	/// <summary>
	/// The global highscore page number.
	/// </summary>
	private int _globalPage;

	/// <summary>
	/// Whether the current page is the last page in the global scoreboard.
	/// </summary>
	private bool _globalLast;

	/// <summary>
	/// On initial load of the scene from the main menu, if the scene
	/// is backgrounded, the app won't receive any high scores, but will
	/// still receive a success or failure messages. In this case, store
	/// off the scores, so that they can be applied once the app foregrounds
	/// again, and the highscore row group is reopened by the user.
	/// </summary>
	private HighScore[] _initialScores;

	/// <summary>
	/// Page to display with <see cref="_initialScores"/>.
	/// </summary>
	private int _initialPage;

	/// <summary>
	/// Whether a show failure occurred before the scene was shown.
	/// </summary>
	private bool _initialFailure;

	/// <summary>
	/// Normal score row font style.
	/// </summary>
	private FontStyles _normalStyle;

	/// <summary>
	/// Bold score row font style.
	/// </summary>
	private FontStyles _boldStyle;
	
	/// <summary>
	/// Whether highscores are being displayed in vertical mode.
	/// </summary>
	private bool _vertical;
	
	/// <summary>
	/// Updates the orientation.
	/// </summary>
	/// <param name="vertical">True when orientation is vertical.</param>
	public void UpdateOrientation( bool vertical )
	{
		_vertical = vertical;

		// Orientation is stored before this check, so later calls still pick the right frame when
		// fewer than two frames are assigned. Index 0 is the landscape frame and index 1 is the
		// vertical frame.
		if ( scrollFrame.Length < 2 )
		{
			return;
		}

		if ( vertical )
		{
			// Visibility carries over to the other frame. The vertical frame is shown only if the
			// landscape one was showing, so a frame hidden for local scores stays hidden after
			// rotation.
			if ( scrollFrame[ 0 ].activeSelf )
			{
				scrollFrame[ 1 ].SetActive( true );
			}

			scrollFrame[ 0 ].SetActive( false );
		}
		else
		{
			// This mirrors the vertical case. The landscape frame appears only if the vertical
			// frame was visible.
			if ( scrollFrame[ 1 ].activeSelf )
			{
				scrollFrame[ 0 ].SetActive( true );
			}

			scrollFrame[ 1 ].SetActive( false );
		}
	}

	/// <summary>
	/// Clears the scoreboard setup. This is used when a new game is constructed.
	/// <see cref="ScoreboardFlow"/> updates this object with the coroutine
	/// that is run to post the score.
	/// </summary>
	/// <param name="coroutine">The noew coroutine receiving the score.</param>
	public void PostScore( Coroutine coroutine )
	{
		// A pending request for the previous game is stopped so its callback can't fill rows meant
		// for the new game.
		if ( _coroutine != null )
		{
			StopCoroutine( _coroutine );
		}

		_coroutine = coroutine;
	}

	/// <summary>
	/// Button action that calls <see cref="ScrollGlobalUp"/>.
	/// </summary>
	public void ButtonScrollGlobalUp()
	{
		ScrollGlobalUp();
	}

	/// <summary>
	/// Button action that calls <see cref="ScrollGlobalDown"/>.
	/// </summary>
	public void ButtonScrollGlobalDown()
	{
		ScrollGlobalDown();
	}

	/// <summary>
	/// Attempts to move to a previous high score page.
	/// </summary>
	/// <returns><c>true</c>, if scroll up was ok to do, <c>false</c> otherwise.</returns>
	public bool ScrollGlobalUp()
	{
		// Page 0 is the first page, so there is nothing before it.
		if ( _globalPage == 0 )
		{
			return false;
		}

		// Both arrows stay disabled until SetHighScores re-enables them from the new page. This
		// stops repeated clicks from queuing several requests.
		for ( int i = 0; i < scrollUp.Length; i++ )
		{
			scrollUp[ i ].SetDisabled( true );
		}

		for ( int i = 0; i < scrollDown.Length; i++ )
		{
			scrollDown[ i ].SetDisabled( true );
		}

		// The pre-decrement makes the stored page equal to the requested page before the request
		// starts.
		FillScoresGlobal( _globalMode, GlobalScorePosition.Middle, --_globalPage );
		return true;
	}

	/// <summary>
	/// Attempts to move to the next high score page.
	/// </summary>
	/// <returns><c>true</c>, if scroll down was ok to do, <c>false</c> otherwise.</returns>
	public bool ScrollGlobalDown()
	{
		// _globalLast is set when the last received page held fewer than Scoreboard.PageSize
		// scores.
		if ( _globalLast )
		{
			return false;
		}

		for ( int i = 0; i < scrollUp.Length; i++ )
		{
			scrollUp[ i ].SetDisabled( true );
		}

		for ( int i = 0; i < scrollDown.Length; i++ )
		{
			scrollDown[ i ].SetDisabled( true );
		}

		FillScoresGlobal( _globalMode, GlobalScorePosition.Middle, ++_globalPage );
		return true;
	}

	/// <summary>
	/// Query highscores from top from <see cref="IScoreboardHandler"/> object.
	/// </summary>
	public void ScrollHome()
	{
		for ( int i = 0; i < scrollUp.Length; i++ )
		{
			scrollUp[ i ].SetDisabled( true );
		}

		for ( int i = 0; i < scrollDown.Length; i++ )
		{
			scrollDown[ i ].SetDisabled( true );
		}

		// Home always resets to page 0. For a signed-in player the page actually shown comes back
		// with the scores.
		FillScoresGlobal( _globalMode, GlobalScorePosition.Home, 0 );
	}

	/// <summary>
	/// Posting a high score failed, which happens when the quantity of a high score
	/// posted was not greater than the previous value already stored. This callback
	/// allows pending high score row posts to be released, if there is a race condition.
	/// </summary>
	public void ScoreboardPostFail()
	{
		// A failure that the open board doesn't show at once is remembered so the next
		// FillScoresGlobal shows the failed message. That call clears the flag.
		_initialFailure = !loadingSpinner.activeInHierarchy;
		_coroutine = null;

		// An active spinner means the board is open and waiting for this result. Otherwise the
		// result waits in the stored fields until the board is opened.
		if ( loadingSpinner.activeInHierarchy )
		{
			ScoreboardLoadFail();
		}
	}

	/// <summary>
	/// Posting a high score succeeded. This callback allows pending high score
	/// rows to be filled with the initial scores returned by the server, and
	/// from the backend platform.
	/// </summary>
	/// <param name="mode">The high score mode.</param>
	/// <param name="scores">The global high scores.</param>
	/// <param name="page">The high score page received.</param>
	public void ScoreboardPostSuccess( string mode, HighScore[] scores, int page )
	{
		// These are kept for a later FillScoresGlobal with GlobalScorePosition.Initial, which may
		// run after this callback.
		_initialScores = scores;
		_initialPage = page;
		_coroutine = null;

		if ( loadingSpinner.activeInHierarchy )
		{
			FillScoresGlobal( mode, GlobalScorePosition.Initial, 0 );
		}
	}

	/// <summary>
	/// Report to <see cref="IScoreboardHandler"/> that the high score attempt
	/// to the network failed, likely because the device is not connected to
	/// the Internet, and the request timed out.
	/// </summary>
	public void ScoreboardLoadFail()
	{
		ClearScores();

		// A single frame is used in every orientation. With two or more, _vertical picks index 1
		// or 0.
		if ( scrollFrame.Length == 1 )
		{
			scrollFrame[ 0 ].SetActive( true );
		}
		else
		if ( scrollFrame.Length > 1 )
		{
			scrollFrame[ _vertical ? 1 : 0 ].SetActive( true );
		}

		for ( int i = 0; i < scrollUp.Length; i++ )
		{
			scrollUp[ i ].SetDisabled( true );
		}

		for ( int i = 0; i < scrollDown.Length; i++ )
		{
			scrollDown[ i ].SetDisabled( true );
		}

		loadingSpinner.SetActive( false );
		loadingFailed.SetActive( true );
		// Clearing the coroutine lets the next FillScoresGlobal start a new request instead of
		// waiting on the spinner.
		_coroutine = null;
	}

	/// <summary>
	/// An initial request for highscores succeeded, so fill the high score rows
	/// with the scores received.
	/// </summary>
	/// <param name="scores">The high scores retrieved from the server.</param>
	/// <param name="page">The page being displayed.</param>
	public void ScoreboardLoadSuccess( HighScore[] scores, int page )
	{
		// -1 means no explicit row is highlighted. Rows flagged as self on the global board are
		// still highlighted.
		SetHighScores( scores, -1, page, false );
	}

	/// <summary>
	/// Fills the local highscore rows for the secified mode, using the
	/// scores stored in <see cref="Stats"/> for that mode.
	/// </summary>
	/// <param name="mode">The game mode high score to retrieve.</param>
	/// <param name="highlight">The local highscore row to highlight (-1 for auto).</param>
	public void FillScoresLocal( string mode, int highlight = -1 )
	{
		// Disable the scrollbar component list. Local highscores only have one page.

		for ( int i = 0; i < scrollFrame.Length; i++ )
		{
			// All frames are hidden, whatever the orientation.
			scrollFrame[ i ].SetActive( false );
		}

		// Fetch the local user high scores for the given mode, and fill the
		// highscore rows in SetHighScores.

		HighScores highscores = _stats.ScoresForMode( mode );
		// Page 0 makes the local ranks start at 1.
		SetHighScores( highscores.scores, highlight, 0, true );
	}

	/// <summary>
	/// Fills the global highscore rows for the specified mode.
	/// </summary>
	/// <param name="mode">The game mode high score to retrieve.</param>
	/// <param name="position">The place from which to begin filling the
	/// high score rows. Initial will process the first scores page after
	/// the scene was loaded for the first time. Home will display the
	/// player's own page when signed in, or the first page otherwise.
	/// Middle is for scrolling back and forth between pages.</param>
	/// <param name="page">The page to display.</param>
	public void FillScoresGlobal( string mode, GlobalScorePosition position, int page )
	{
		ClearScores();

		// Show the scrollbar component list, with its arrows disabled
		// until scores arrive.

		if ( scrollFrame.Length == 1 )
		{
			scrollFrame[ 0 ].SetActive( true );
		}
		else
		if ( scrollFrame.Length > 1 )
		{
			scrollFrame[ _vertical ? 1 : 0 ].SetActive( true );
		}

		for ( int i = 0; i < scrollUp.Length; i++ )
		{
			scrollUp[ i ].SetDisabled( true );
		}

		for ( int i = 0; i < scrollDown.Length; i++ )
		{
			scrollDown[ i ].SetDisabled( true );
		}

		// A request is still pending, so show the spinner until it completes.

		if ( _coroutine != null )
		{
			// While a request or post is pending, no second request starts. Its callback replaces
			// the spinner and fills the rows.
			loadingSpinner.SetActive( true );
			return;
		}

		// The ScorboardFlow doesn't post a value, because it's a new game.
		// If anything goes wrong (like a race, or bad request), the invocation
		// of this function must see that no scores are there, and handle
		// the failed load message appropriately, where the rows are blank.

		if ( _initialFailure )
		{
			// The stored failure is consumed exactly once. The rows stay as the blank "--" values
			// set by ClearScores.
			loadingFailed.SetActive( true );
			_initialFailure = false;
			return;
		}

		// The mode is recorded only after the early returns. Scrolling reuses the mode of the last
		// request that was actually made.
		_globalMode = mode;

		// When the scene first loads (there is no coroutine running),
		// and the scores were received in the ScoreboardPostSuccess callback,
		// use the initial scores as if they were received in ScoreboardLoadSuccess.

		if ( position == GlobalScorePosition.Initial )
		{
			// This is the initial set of scores received from the server
			// after it was either successfully posted or not. In any case,
			// some response from the server occurred, so fill the scores.

			if ( _initialPage >= 0 && _initialScores != null )
			{
				_globalPage = _initialPage;
				// A short page is the last page. For example, with a PageSize of 10, receiving 7
				// scores disables the down arrow.
				_globalLast = _initialScores.Length < Scoreboard.PageSize;
				SetHighScores( _initialScores, -1, _initialPage, false );
				return;
			}

			// Server didn't respsond by the time tis scene was displayed (unlikely),
			// so try to retrieve a high score page again.

			position = GlobalScorePosition.Home;
			// Initial becomes Home here, so the request below goes through the Home or
			// unauthenticated branch.
			_globalPage = 0;
			_globalLast = false;
		}
		else
		{
			// Scrolling or returning home, so load the requested page.

			_globalPage = page;
			_globalLast = false;
		}

		// Initialization is over now, so nothing needs to come from the
		// initial high scores received from the poast.

		_initialPage = -1;
		_initialScores = null;

		// Display the loading spinner, and attempt to load the requested high score page
		// asynchronously against the server. If something goes wrong, the spinner
		// will get replaced by ScoreboardLoadFail. On success, it gets replaced by
		// ScoreboardLoadSuccess.

		Account account = Platform.CurrentAccount();
		loadingSpinner.SetActive( true );

		// An unauthenticated account has no page of its own, so Home falls back to the page in
		// _globalPage, which is always 0 here.
		if ( position == GlobalScorePosition.Middle || !account.Authenticated )
		{
			_coroutine = StartCoroutine( Scoreboard.GetScores( this, mode, _globalPage, account.ID ) );
		}
		else
		if ( position == GlobalScorePosition.Home )
		{
			// The player's page number arrives later through ScoreboardLoadSuccess, which updates
			// _globalPage.
			_coroutine = StartCoroutine( Scoreboard.GetPlayerScores( this, mode, account.ID ) );
		}
	}

	/// <summary>
	/// Fill the high score rows for the specified mode, page, with highlighting,
	/// and flag indicating whether the scores came from the local device, rather than the network.
	/// </summary>
	/// <param name="scores">The high scores to display.</param>
	/// <param name="highlight">A highscore row that could be highlighted (-1 for automatic).</param>
	/// <param name="page">The page number of the server block being displayed.</param>
	/// <param name="local">Whether <see cref="scores"/> were loaded from the local device.</param>
	public void SetHighScores( HighScore[] scores, int highlight, int page, bool local )
	{
		// Rows are built lazily, because a callback may arrive before ClearScores has ever run.
		ConstructRows();

		loadingSpinner.SetActive( false );
		loadingFailed.SetActive( false );

		// Set the row title component to either Date or Display Name based on whether
		// <see cref="local"> is true.

		if ( rowTitle != null )
		{
			if ( local )
			{
				rowTitle.text = "Date";
			}
			else
			{
				rowTitle.text = "Display Name";
			}
		}

		if ( !local )
		{
			// Only network results end a request. A local fill must leave a pending coroutine in
			// place.
			_coroutine = null;
		}

		// Highscore pages span from zero to however many pages are stored on the server.
		// The back arrow should be disabled at page 0, and the advance arrow should be disabled
		// when the number of highscores on a page is less than the page size
		// (the last page).
		
		if ( !local )
		{
			_globalPage = page;
			
			if ( scores == null )
			{
				// Missing scores count as the last page, so the down arrow is disabled.
				_globalLast = true;
			}
			else
			{
				_globalLast = scores.Length < Scoreboard.PageSize;
			}
			
			// Set the scroll arrow components (at the bottom vertically in the UI, but left
			// and right sides of the UI, according to orientation).

			if ( scrollFrame.Length == 1 )
			{
				scrollFrame[ 0 ].SetActive( true );
			}
			else
			if ( scrollFrame.Length > 1 )
			{
				scrollFrame[ _vertical ? 1 : 0 ].SetActive( true );
			}
	
			for ( int i = 0; i < scrollUp.Length; i++ )
			{
				// The up arrow is enabled for every page after 0, and the down arrow is enabled
				// for every page but the last.
				scrollUp[ i ].SetDisabled( _globalPage == 0 );
			}
	
			for ( int i = 0; i < scrollDown.Length; i++ )
			{
				scrollDown[ i ].SetDisabled( _globalLast );
			}
		}

		// There are no scores to fill.

		if ( scores == null )
		{
			// On a null return the rows keep whatever they showed before this call.
			return;
		}

		// Fill the highscore rows. This is bounded by the page size, because
		// the scores returned from the server may have a different number than a page.

		for ( int i = 0; i < scores.Length && i < Scoreboard.PageSize; i++ )
		{
			HighScore ascore = scores[ i ];

			// Row alternates odd/even colors.

			if ( (i % 2) == 0 )
			{
				_scoreRows[ i ].background.color = rowEven;
			}
			else
			{
				_scoreRows[ i ].background.color = rowOdd;
			}

			// Fill in a blank row (The high scores have a size of
			// exactly <see cref="ScoreBoard.ScorePageSize">, and
			// the network pads them with blank scores.

			if ( ascore.time == 0 )
			{
				_scoreRows[ i ].rank.text = "--";
				_scoreRows[ i ].rank.color = scoreEmpty;
				_scoreRows[ i ].rank.fontStyle = _normalStyle;
	
				_scoreRows[ i ].heading.text = "--";
				_scoreRows[ i ].heading.color = scoreEmpty;
				_scoreRows[ i ].heading.fontStyle = _normalStyle;
	
				_scoreRows[ i ].score.text = "--";
				_scoreRows[ i ].score.color = scoreEmpty;
				_scoreRows[ i ].score.fontStyle = _normalStyle;
			}

			// Fill in a highscore row with the data from the global scoreboard/

			else
			{
				// The rank is global across pages. For example, with page 2, a PageSize of 10 and
				// i = 3, the rank is 2 * 10 + 3 + 1 = 24.
				_scoreRows[ i ].rank.text = string.Format( "{0}", (i + (page * Scoreboard.PageSize)) + 1 );
				_scoreRows[ i ].score.text = string.Format( "{0}", ascore.score );

				if ( local )
				{
					// Local scores show when they were set, not a name. The rowTitle text is set
					// to "Date" to match.
					System.DateTime time = Platform.ConvertTimestamp( ascore.time );
					_scoreRows[ i ].heading.text = string.Format( "{0:MMM d, yyyy}", time );
				}
				else
				{
					_scoreRows[ i ].heading.text = ascore.name;
				}

				// Highlight the high score row if the passed argument explicitly calls it
				// out. Alternatively, if the high score row is a self row from the global
				// board, highlight it.

				if (i == highlight || (!local && ascore.self))
				{
					_scoreRows[ i ].background.color = rowCurrent;

					_scoreRows[ i ].rank.fontStyle = _boldStyle;
					_scoreRows[ i ].heading.fontStyle = _boldStyle;
					_scoreRows[ i ].score.fontStyle = _boldStyle;

					_scoreRows[ i ].rank.color = scoreCurrent;
					_scoreRows[ i ].heading.color = scoreCurrent;
					_scoreRows[ i ].score.color = scoreCurrent;
				}
				else
				// Highlight the top three *local* scores just for something interesting
				// to look at in a column broken down by date.

				if (highlight == -1 && i < 3 && local)
				{
					_scoreRows[ i ].rank.fontStyle = _boldStyle;
					_scoreRows[ i ].heading.fontStyle = _boldStyle;
					_scoreRows[ i ].score.fontStyle = _boldStyle;

					_scoreRows[ i ].rank.color = scoreTop;
					_scoreRows[ i ].heading.color = scoreTop;
					_scoreRows[ i ].score.color = scoreTop;
				}
				else
				{
					_scoreRows[ i ].rank.fontStyle = _normalStyle;
					_scoreRows[ i ].rank.color = scoreNormal;
					_scoreRows[ i ].heading.fontStyle = _normalStyle;
					_scoreRows[ i ].heading.color = scoreNormal;
					_scoreRows[ i ].score.fontStyle = _normalStyle;
					_scoreRows[ i ].score.color = scoreNormal;
				}
			}
		}
	}

	/// <summary>
	/// Clears the score rows of any previous HighScore values. Indicates when
	/// the row cannot be filled due to no data.
	/// </summary>
	private void ClearScores()
	{
		// Rows are built here too, so clearing works before any scores arrive.
		ConstructRows();

		// Every constructed row is reset, including rows past a short page.
		for ( int i = 0; i < _scoreRows.Length; i++ )
		{
			// Alternating row colors.

			if ( (i % 2) == 0 )
			{
				_scoreRows[ i ].background.color = rowEven;
			}
			else
			{
				_scoreRows[ i ].background.color = rowOdd;
			}

			_scoreRows[ i ].rank.text = "--";
			_scoreRows[ i ].rank.color = scoreEmpty;
			_scoreRows[ i ].rank.fontStyle = _normalStyle;

			_scoreRows[ i ].heading.text = "--";
			_scoreRows[ i ].heading.color = scoreEmpty;
			_scoreRows[ i ].heading.fontStyle = _normalStyle;

			_scoreRows[ i ].score.text = "--";
			_scoreRows[ i ].score.color = scoreEmpty;
			_scoreRows[ i ].score.fontStyle = _normalStyle;
		}
	}

	/// <summary>
	/// Constructs score rows defined in the <see cref="rowPrefab"/>.
	/// </summary>
	private void ConstructRows()
	{
		// Rows are built once and reused for every later fill.
		if ( _scoreRows != null )
		{
			return;
		}

		Vector2 pos = Vector2.zero;

		// Create each row and set its parent transform.

		_scoreRows = new ScoreRowUI[ rowCount ];

		for ( int i = 0; i < rowCount; i++ )
		{
			GameObject clone = Instantiate( rowPrefab );
			// SetParent keeps world-space values by default, so offsets and scale are reset below.
			clone.transform.SetParent( rowRoot );
			_scoreRows[ i ] = clone.GetComponent< ScoreRowUI >();

			// Apply row style with odd/even colors.

			if ( (i % 2) == 0 )
			{
				_scoreRows[ i ].background.color = rowEven;
			}
			else
			{
				_scoreRows[ i ].background.color = rowOdd;
			}

			// Move each subsequent row down by <see cref="rowHeight">.

			pos.y = -rowHeight * i;

			_scoreRows[ i ].rectTransform.offsetMin = Vector2.zero;
			// Each row is exactly rowHeight tall, measured from its anchor.
			_scoreRows[ i ].rectTransform.offsetMax = new Vector2( 0, rowHeight );
			_scoreRows[ i ].rectTransform.anchoredPosition = pos;
			_scoreRows[ i ].rectTransform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Initial setup, and initialize components.
	/// </summary>
	private void Awake()
	{
		_coroutine = null;
		_settings = Settings.Instance;
		_stats = Stats.Instance;
		// Both styles include SmallCaps, so bolding a row never changes its case style.
		_normalStyle = FontStyles.SmallCaps;
		_boldStyle = FontStyles.Bold | FontStyles.SmallCaps;
		_vertical = false;
	}
}
