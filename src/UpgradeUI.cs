/*
 * Shows the World's active upgrades three cards per page, with a page counter, per-category counts
 * and left and right buttons that wrap around the pages. Reset reads the upgrade list, counts and
 * categories from the World given in Configure and returns to page 0. PageLeft, PageRight and
 * Navigate then move between pages, each redrawing through SetPage, which plays a page sound only
 * at full sound level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeUI : MonoBehaviour
{
    public CardUI[] cards;

    public ButtonUI[] navigation;

    public Image[] categoryIcons;
    public TextMeshProUGUI[] categoryCounts;
    public TextMeshProUGUI pageNumber;

    public Color textColorEmpty;
    public Color textColorFilled;
    public Color imageColorEmpty;
    public Color imageColorFilled;

    // Private Variables
    private World _world;
    private AudioSource _source;
    private Settings _settings;

    private Upgrade[] _upgrades;
    private int _numActive;
    private int _lastPage;
    private int _page;

    public void Configure(World world)
    {
        _world = world;
    }

    /// <summary>
    /// _lastPage is the index of the final page of three: 7 active upgrades give (7 - 1) / 3 = 2,
    /// so pages 0 to 2, while fewer than 4 give one page.
    /// </summary>
    public void Reset()
    {
        _upgrades = _world.ActiveUpgrades;
        _numActive = _world.NumActiveUpgrades;

        if (_numActive < 4)
        {
            pageNumber.text = string.Format("{0}/{1}", _numActive, _numActive);
            _lastPage = 0;
        }
        else
        {
            pageNumber.text = string.Format("{0}/{1}", 3, _numActive);
            _lastPage = ((_numActive - 1) / 3);
        }

        int[] categories = _world.UpgradeCategories;

        for (int i = 0; i < categories.Length; i++)
        {
            // Categories with no upgrades take the empty colours, all others the filled ones.
            if (categories[i] == 0)
            {
                categoryIcons[i].color = imageColorEmpty;
                categoryCounts[i].color = textColorEmpty;
            }
            else
            {
                categoryIcons[i].color = imageColorFilled;
                categoryCounts[i].color = textColorFilled;
            }
            
            categoryCounts[i].text = string.Format("{0}", categories[i]);
        }

        // With a single page both arrows are disabled, matching the early returns in PageLeft and
        // PageRight.
        navigation[0].SetDisabled(_lastPage == 0);
        navigation[1].SetDisabled(_lastPage == 0);

        _page = 0;

        SetPage(false);
    }

    public void PageLeft()
    {
        if (_lastPage == 0)
        {
            return;
        }

        // Stepping left from page 0 wraps to the last page; PageRight wraps the other way.
        if (_page == 0)
        {
            _page = _lastPage;
        }
        else
        {
            _page -= 1;
        }

        SetPage(true);
    }

    public void PageRight()
    {
        if (_lastPage == 0)
        {
            return;
        }

        if (_page == _lastPage)
        {
            _page = 0;
        }
        else
        {
            _page += 1;
        }

        SetPage(true);
    }

    public void Navigate(Vector2 direction) 
    {
        if (direction.x < 0.0f)
        {
            PageLeft();

            navigation[0].Animate(true, false);
        }
        else if (direction.x > 0.0f)
        {
            PageRight();

            navigation[1].Animate(true, false);
        }
    }

    private void SetPage(bool play_sound)
    {
        if (play_sound && _settings.Sound == SoundLevel.Full)
        {
            _source.Play();
        }

        if (_numActive < 4)
        {
            pageNumber.text = string.Format("{0}/{1}", _numActive, _numActive);
        }
        else
        {
            // The counter shows how many upgrades are covered up to this page, capped at the
            // total: with 7 active, page 1 shows 6/7 and page 2 shows 7/7.
            int num = (_page + 1) * 3;

            if (num > _numActive)
            {
                num = _numActive;
            }

            pageNumber.text = string.Format("{0}/{1}", num, _numActive);
        }

        for (int i = 0; i < 3; i++)
        {
            int index = _page * 3 + i;

            // A null entry hides that card slot; a filled one shows the upgrade with the current
            // theme's cover and its own price.
            if (_upgrades[index] == null)
            {
                cards[i].gameObject.SetActive(false);
            }
            else
            {
                cards[i].gameObject.SetActive(true);

                cards[i].SetCard(_upgrades[index], _world.CurrentTheme.Cover(), _upgrades[index].price);
            }
        }
    }

    private void Awake()
    {
        _settings = Settings.Instance;

        _source = GetComponent<AudioSource>();
    }
}
