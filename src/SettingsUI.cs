using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Manage user settings, like theme, high quality, background music,
/// sound effect volume, and user name.
/// </summary>
public class SettingsUI : PageUI
{
	#region Components

	/// <summary>
	/// The World UI instance, used for setting the theme and music.
	/// </summary>
	[Header( "Components" )]
	public World world;

	/// <summary>
	/// The main menu UI instance, used for showing the reset modal
	/// when score sharing is turned off.
	/// </summary>
	public MainMenuUI mainMenu;

	/// <summary>
	/// Moved into position under side controls when the scene is portrait.
	/// </summary>
	public RectTransform settingsLeft;

	/// <summary>
	/// Moved into position under side controls when the scene is portrait.
	/// </summary>
	public RectTransform settingsRight;

	/// <summary>
	/// Settings "Name" panel rect transform.
	/// </summary>
	public RectTransform settingsName;

	/// <summary>
	/// Landscape UI seperator (not visible in portrait).
	/// </summary>
	public RectTransform verticalSeparator;

	#endregion

	#region Sizing

	/// <summary>
	/// Left component anchoring positions for the landscape (0) and portrait (1) settings view.
	/// </summary>
	[Header( "Sizing" )]
	public Vector2[] leftPositions;

	/// <summary>
	/// Left component sizes for the landscape (0) and portrait (1) settings view.
	/// </summary>
	public Vector2[] leftSizes;

	/// <summary>
	/// Right component anchoring positions for the landscape (0) and portrait (1) settings view.
	/// </summary>
	public Vector2[] rightPositions;

	/// <summary>
	/// Right component sizes for the landscape (0) and portrait (1) settings view.
	/// </summary>
	public Vector2[] rightSizes;

	/// <summary>
	/// Name component anchoring positions for the landscape (0) and portrait (1) settings view.
	/// </summary>
	public Vector2[] namePositions;

	/// <summary>
	/// Name component sizes for the landscape (0) and portrait (1) settings view.
	/// </summary>
	public Vector2[] nameSizes;

	/// <summary>
	/// The height of each row, which is different for desktop and mobile platforms, because
	/// user names are longer than a line of text on mobile platforms.
	/// </summary>
	public float rowHeight;

	/// <summary>
	/// Vertical mode has a title occupying the area above the settings component.
	/// This differs between desktop and mobile platforms, because the OS can draw into the
	/// device safe area. So on mobile, the user name is still higher up. It just gets
	/// covered in the safe area, but it's still there.
	/// </summary>
	public float mobileOffset;

	#endregion

	#region Colors

	/// <summary>
	/// Mobile labels that are enabled are under graphics.
	/// </summary>
	[Header( "Colors" )]
	public Color labelEnabled;

	/// <summary>
	/// Disabled label color under graphics.
	/// </summary>
	public Color labelDisabled;

	#endregion

	#region Graphics

	/// <summary>
	/// Theme dropdown component with choices from scene/theme/theme.prefab.
	/// This needs to be synchronized with <see cref="World.Theme"/>.
	/// </summary>
	[Header( "Graphics" )]
	public TMP_Dropdown theme;

	/// <summary>
	/// Render quality.
	/// <see cref="QualityLevel"/>.
	/// </summary>
	public TMP_Dropdown quality;

	/// <summary>
	/// The toggle controlling whether weather shows on mobile themes.
	/// </summary>
	public Toggle weather;

	/// <summary>
	/// The label associated with the weather toggle. When the graphics
	/// setting is low, the weather checkbox is disabled.
	/// </summary>
	public TextMeshProUGUI weatherLabel;

	/// <summary>
	/// The toggle controlling windowed/fullscreen.
	/// </summary>
	public Toggle fullscreen;
	
	/// <summary>
	/// UI widget row string and checkbox for fullscreen (disable on mobile).
	/// </summary>
	public GameObject fullscreenRow;

	#endregion
	
	#region Sound

	/// <summary>
	/// Sound effects level dropdown menu DP component.
	/// <see cref="SoundLevel"/>.
	/// </summary>
	[Header( "Sound" )]
	public TMP_Dropdown sound;
	
	/// <summary>
	/// Music toggle UI component.
	/// </summary>
	public Toggle soundMusic;

	#endregion

	#region Player

	/// <summary>
	/// Text input field for editing the account user profile/display name.
	/// This is either enabled, or in instances where the name is from Game
	/// Center/Facebook/etc., the <see cref="nameText"/> Text component is
	/// shown instead.
	/// </summary>
	[Header( "Player" )]
	public TMP_InputField nameEdit;

	/// <summary>
	/// Account name Text component, which is different from the
	/// <see cref="nameEdit"/> input UI widget, in that the user
	/// is not allowed to edit it. The name is instead filled from
	/// the alternate account system, such as Game Center, Steam,
	/// Anonymous, etc.
	/// </summary>
	public TextMeshProUGUI nameText;

	/// <summary>
	/// Icon from account source: Anonymous, Google Play, Steam, iOC Game Center, etc.
	/// </summary>
	public Image nameIcon;
	
	/// <summary>
	/// Share highscore toggle component UI.
	/// </summary>
	public Toggle shareScores;
	
	/// <summary>
	/// Platform icons <see cref="AccountType"/>.
	/// </summary>
	public Sprite[] platformIcons;

	#endregion

	/// <summary>
	/// Audio source played when the settings page is shown.
	/// </summary>
	private AudioSource _source;

	/// <summary>
	/// Global settings instance.
	/// <see cref="Settings"/>.
	/// </summary>
	private Settings _settings;

	/// <summary>
	/// Whether settings are currently being loaded, which turns off
	/// the toggle handler from saving and applying (because we're
	/// merely initializing the settings UI).
	/// </summary>
	private bool _settingsLoading;

	/// <summary>
	/// The theme option data array. Filled on <see cref="Awake"/>, and
	/// applied in <see cref="Start"/> to the theme dropdown menu component.
	/// </summary>
	private List< TMP_Dropdown.OptionData > _themeOptions;

	/// <summary>
	/// Updates the page when shown by the main menu.
	/// </summary>
	/// <param name="page">Page to display (ignored, as there is only one settings page).</param>
	/// <param name="navigation">Whether this is navigation, so that controls can be hooked up.</param>
	/// <returns><c>true</c>, if the page was set, <c>false</c>A otherwise.</returns>
	public override bool SetPage( int page, bool navigation )
	{
		// The page sound plays only at full sound level.
		if ( _settings.Sound == SoundLevel.Full )
		{
			_source.Play();
		}

		return( true );
	}

	/// <summary>
	/// Not used.
	/// </summary>
	/// <param name="amount">Not used.</param>
	/// <param name="navigation">Not used.</param>
	public override void UpdatePage( int amount, bool navigation )
	{
	}

	/// <summary>
	/// Receives navigation commands from the main menu UI.
	/// </summary>
	/// <param name="direction">Direction.</param>
	/// <returns><c>true</c>, if the navigation was valid, <c>false</c> otherwise.</returns>
	public override bool Navigate( Vector2 direction )
	{
		return( false );
	}

	/// <summary>
	/// Default action for navigation (ignored).
	/// </summary>
	public override void Submit()
	{
	}

	/// <summary>
	/// Alternate action for navigation (ignored).
	/// </summary>
	public override void SecondaryAction()
	{
	}

	/// <summary>
	/// Tertiary action for navigation (ignored).
	/// </summary>
	public override void TertiaryAction()
	{
	}

	/// <summary>
	/// Root navigation (ignored).
	/// </summary>
	/// <returns><c>true</c>, if navigation handled, <c>false</c> otherwise.</returns>
	public override bool RootNavigation()
	{
		return( false );
	}

	/// <summary>
	/// Raises the orientation event. The main menu UI triggers this.
	/// Vertical mode changes things around some.
	/// </summary>
	/// <param name="vertical">True for vertical orientation, false for horizontal.</param>
	public override bool UpdateOrientation( bool vertical )
	{
		// Mobile phones sometimes need an offset, causing the row anchors
		// to get up into part of the screen notch area of the screen. Otherwise,
		// the name is cut off when the keyboard is up.

		Vector2 mo = Vector2.zero;

		// Desktop uses no offset. On mobile every panel is shifted up by mobileOffset.
		if ( !Platform.IsDesktopPlatform() )
		{
			mo.y = mobileOffset;
		}

		// There is a vertical separator between left and right panels
		// in landscape mode only.

		verticalSeparator.gameObject.SetActive( !vertical );

		// Vertical mode stacks the name, left and right settings components.

		if ( vertical )
		{
			// Up at the top of the display.

			settingsName.anchoredPosition = namePositions[ 1 ] + mo;
			// Index 1 of each position and size array is the portrait layout, and index 0 is the
			// landscape layout.
			settingsName.sizeDelta = nameSizes[ 1 ];

			// Under the name UI component, which sits under the desktop title.

			settingsLeft.anchoredPosition = leftPositions[ 1 ] + mo;
			settingsLeft.sizeDelta = leftSizes[ 1 ];

			// On mobile, move down another row.

			if ( !Platform.IsDesktopPlatform() )
			{
				// On mobile the right panel goes one extra row lower than the left panel, because
				// the name takes more than one line there.
				mo.y -= rowHeight;
			}

			settingsRight.anchoredPosition = rightPositions[ 1 ] + mo;
			settingsRight.sizeDelta = rightSizes[ 1 ];
		}
		else
		{
			// Up at the top under the title.

			settingsName.anchoredPosition = namePositions[ 0 ] + mo;
			settingsName.sizeDelta = nameSizes[ 0 ];

			// Left side of the display because it's horizontal

			settingsLeft.anchoredPosition = leftPositions[ 0 ] + mo;
			settingsLeft.sizeDelta = leftSizes[ 0 ];

			// Right side of the landscape screen.

			settingsRight.anchoredPosition = rightPositions[ 0 ] + mo;
			settingsRight.sizeDelta = rightSizes[ 0 ];
		}

		return( true );
	}

	/// <summary>
	/// UI toggle callback: Set music toggle on settings and save it to the client platform.
	/// </summary>
	public void ToggleMusic()
	{
		// When settings are initially loaded from the client platform, it disables callbacks
		// from firing (such as sound, theme, and music).

		if ( _settingsLoading )
		{
			return;
		}

		// Save it to both the Settings and the client platform, and
		// tell the world to configure music anew.

		_settings.SoundMusic = soundMusic.isOn;
		_settings.Save( );

		// Music is reconfigured only after the new setting has been saved.
		world.music.Configure( false );
	}

	/// <summary>
	/// UI button callback: Toggle fullscreen, and save it to both the Settings
	/// and the client Platform.
	/// </summary>
	public void ToggleFullscreen()
	{
		// When settings are initially loaded from the client platform, it disables callbacks
		// from firing (such as sound, theme, and music).

		if ( _settingsLoading )
		{
			return;
		}

		// Save fullscreen setting to both internal Settings and the client Platform.

		_settings.FullScreen = fullscreen.isOn;
		_settings.Save( );
	}

	/// <summary>
	/// UI toggle callback: Toggle weather button to enable and disable 2D and weather FX.
	/// </summary>
	public void ToggleWeather()
	{
		// When settings are initially loaded from the client platform, it disables callbacks
		// from firing (such as sound, theme, and music).

		if ( _settingsLoading )
		{
			return;
		}

		// Save weather setting to both internal Settings and the client Platform.

		_settings.Weather = weather.isOn;
		_settings.Save( );

		// Modify the scene fog/weather animations according to this setting

		world.ConfigureWeather( );
	}

	/// <summary>
	/// UI toggle callback: Whether to share high scores (default to false).
	/// </summary>
	public void ToggleSharing()
	{
		// This guard keeps ApplySettings from saving values while it is only setting up the
		// toggle.
		if ( _settingsLoading )
		{
			return;
		}

		// Save sharing setting to both internal Settings and the client Platform.

		_settings.ShareScores = shareScores.isOn;
		_settings.Save( );

		// When turning sharing off, show the reset modal.

		if ( !_settings.ShareScores )
		{
			// The reset modal opens only when sharing is turned off, never when it is turned on.
			mainMenu.ShowModal( MainMenuUIModal.Reset );
		}
	}

	/// <summary>
	/// UI drop in callback: Set the high quality to High/Low.
	/// </summary>
	public void MenuQuality()
	{
		if ( _settingsLoading )
		{
			return;
		}

		// Save quality setting to both internal Settings and the client Platform.

		_settings.RenderQuality = ( QualityLevel ) quality.value;
		_settings.Save( );

		// On mobile devices, the weather toggle is enabled yes/no according
		// to the state of the quality setting.

		if ( Platform.IsMobilePlatform() )
		{
			// The flag suppresses ToggleWeather while weather.isOn is set from code. Without it,
			// forcing the toggle off would save Weather as false and lose the player's choice.
			_settingsLoading = true;

			if (_settings.RenderQuality == QualityLevel.Low)
			{
				weather.isOn = false;
				weather.interactable = false;
				weatherLabel.color = labelDisabled;
			}
			else
			{
				// When quality rises again, the saved preference comes back.
				weather.isOn = _settings.Weather;
				weather.interactable = true;
				weatherLabel.color = labelEnabled;
			}

			_settingsLoading = false;
		}

		// Apply the current theme.

		world.SetTheme( _settings.Theme );
	}

	/// <summary>
	/// UI dropdown callback: Sound effects volume (on full/partial).
	/// </summary>
	public void MenuSound()
	{
		if ( _settingsLoading )
		{
			return;
		}

		// Save sound setting to both internal Settings and the client Platform.

		_settings.Sound = ( SoundLevel ) sound.value;
		_settings.Save( );
	}

	/// <summary>
	/// UI dropdown callback: Set the scene theme. The options values are
	/// synchronized with the world themes list in the order that
	/// the metadata themes were defined.
	/// </summary>
	public void MenuTheme()
	{
		if ( _settingsLoading )
		{
			return;
		}

		// Note that the dropdown menu is filled by OptionData based on
		// the order of the enabled world themes.

		if ( theme.value < 0 || theme.value >= world.themes.Length )
		{
			return;
		}

		// Skip all the themes that aren't enabled. The dropdown menu
		// is only populated with enabled select themes.

		int skip = 0;

		// The dropdown lists only enabled themes, so disabled themes before the match are counted.
		// For example, with themes [A on, B off, C on], dropdown value 1 gives skip 1 and stops at
		// i = 2, which is C.
		for ( int i = 0; i < world.themes.Length; i++ )
		{
			if ( !world.themes[ i ].enabled )
			{
				skip++;
				continue;
			}

			// Use the i theme when the dropdown option matches.

			if ( i - skip == theme.value )
			{
				break;
			}
		}

		// Save the theme type.

		_settings.Theme = world.themes[ theme.value + skip ].type;
		_settings.Save( );

		// Enable the selected scene theme.

		world.SetTheme( _settings.Theme );
	}

	/// <summary>
	/// UI text input field callback: Change user/profile name.
	/// <see cref="Platform.SetDisplayName(string)">.
	/// </summary>
	public void InputName()
	{
		if ( _settingsLoading )
		{
			return;
		}

		// Save the device name value to prefs.

		Platform.SetDisplayName( nameEdit.text );
	}

	/// <summary>
	/// Initializes the setting panel based on current <see cref="Settings"/>
	/// and <see cref="Platform.CurrentAccount"/>.
	/// </summary>
	private void ApplySettings()
	{
		// Setting value or isOn on the controls fires their callbacks. The flag keeps those
		// callbacks from saving while the controls are only being filled.
		_settingsLoading = true;
		quality.value = ( int ) _settings.RenderQuality;
		sound.value = ( int ) _settings.Sound;

		// Search through the scene themes and find out which one is the
		// select theme in settings. If it's found, choose that theme
		// in the dropdown menu, that's synchronized with world themes.

		int skip = 0;

		for ( int i = 0; i < world.themes.Length; i++ )
		{
			if ( !world.themes[ i ].enabled )
			{
				skip++;
				continue;
			}

			if ( world.themes[ i ].type == _settings.Theme )
			{
				// The dropdown index skips disabled themes, matching MenuTheme. If no enabled
				// theme matches, the dropdown keeps its current value.
				theme.value = i - skip;
				break;
			}
		}

		// Turn on/off the fullsccreen, music, and sharing panel toggles
		// based on settings from the native client platform.

		fullscreen.isOn = _settings.FullScreen;
		soundMusic.isOn = _settings.SoundMusic;
		shareScores.isOn = _settings.ShareScores;

		// Turn on weather toggles.
		// Weather is disabled when high quality settings are off,
		// which is the default on mobile platforms.

		if ( Platform.IsMobilePlatform() )
		{
			if (_settings.RenderQuality == QualityLevel.Low)
			{
				weather.isOn = false;
				weather.interactable = false;
				weatherLabel.color = labelDisabled;
			}
			else
			{
				weather.isOn = _settings.Weather;
				weather.interactable = true;
				weatherLabel.color = labelEnabled;
			}
		}
		else
		{
			// On desktop the weather toggle follows the saved value and is not tied to quality.
			weather.isOn = _settings.Weather;
		}

		// Turn on either the input field for the name, or the game center
		// fixed name, depending on whether the platform account is editable
		// via the settings user input field.

		Account account = Platform.CurrentAccount();

		if ( account.Editable )
		{
			nameEdit.gameObject.SetActive( true );
			nameText.gameObject.SetActive( false );
			nameIcon.gameObject.SetActive( false );

			nameEdit.text = account.Name;
		}
		else
		{
			nameEdit.gameObject.SetActive( false );
			nameText.gameObject.SetActive( true );
			nameIcon.gameObject.SetActive( true );

			nameText.text = account.Name;
			// platformIcons must be ordered by the AccountType values.
			nameIcon.sprite = platformIcons[ ( int ) account.Type ];
		}

		// The flag is cleared last, so every assignment above has been made before callbacks can
		// save again.
		_settingsLoading = false;
	}

	/// <summary>
	/// Initial callback at start of scene: Inflate settings for
	/// the current game being displayed, pulling all data from
	/// <see cref="Settings"/>.
	/// </summary>
	private void Start()
	{
		// Apply the theme dropdown options created by the scene themes pulled from the
		// themes.

		theme.options = _themeOptions;

		// Copy settings values from local and from the client into the UI
		// components to display the current settings state.

		ApplySettings();
	}

	/// <summary>
	/// Initialize the member variables from the scene resources.
	/// </summary>
	private void Awake()
	{
		_source = GetComponent< AudioSource >();
		_settings = Settings.Instance;
		_settingsLoading = false;

		// Generate the theme option list for the dropdown, so that it reflects
		// what exists in the scene.

		_themeOptions = new List< TMP_Dropdown.OptionData >();

		// The option order follows the enabled themes in world.themes. MenuTheme and ApplySettings
		// depend on this order.
		for ( int i = 0; i < world.themes.Length; i++ )
		{
			// Only select themes appear in the dropdown.

			if ( !world.themes[ i ].enabled )
			{
				continue;
			}

			TMP_Dropdown.OptionData data = new TMP_Dropdown.OptionData( world.themes[ i ].name );
			_themeOptions.Add( data );
		}

		// Fullscreen is a desktop-only option.

		fullscreenRow.SetActive(Platform.IsDesktopPlatform());
	}
}
