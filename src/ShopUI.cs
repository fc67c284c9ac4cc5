/*
 * Drives the shop window: it slides the window in and out, shows coins, lives, reroll cost and a
 * row of upgrade cards, and passes purchase, reroll and close presses to the World given in
 * Configure. A successful purchase turns that card slot into an empty placeholder and records it
 * in _empty and _last. SelectAndClear later reads those to move selection to a remaining card.
 * Configure must run before any button or selection call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ShopUI : MonoBehaviour
{
    [Header("Components")]
    public RectTransform window;
    public TextMeshProUGUI title;
    public TextMeshProUGUI money;
    public RectTransform moneyFrame;
    public TextMeshProUGUI lives;
    public RectTransform lifeFrame;
    public TextMeshProUGUI rerollText;
    public ButtonUI rerollButton;
    public Image backgroundImage;
    public RectTransform backgroundTransform;
    public RectTransform cardsFrame;
    public RectTransform statsFrame;
    public Vector2[] cardPositions;
    public Sprite[] backgroundSprites;

    [Header("Cards")]
    public CardUI[] cards;
    public Image[] empties;

    [Header("Animation")]
    public Vector2[] windowPositions;
    public float windowAnimation;
    public PulseFrame[] moneyPulse;
    public PulseFrame[] moneyTwitch;
    public PulseFrame[] lifePulse;
    public PulseFrame[] lifeTwitch;

    // Private Variables
    private Settings _settings;

    private World _world;
    private ShopType _type;
    
    private RectTransform _moneyTransform;
    private RectTransform _lifeTransform;

    /// <summary>
    /// One flag per slot, set once its card is bought; sized from empties but read with card
    /// indices, so cards and placeholders pair by index. _last holds the latest emptied slot, or -1
    /// when there is none.
    /// </summary>
    private bool[] _empty;
    private int _last;

    private Coroutine _coroutineShow;

    public void Configure(World world)
    {
        _world = world;

        _empty = new bool[empties.Length];

        _last = -1;
    }

    /// <summary>
    /// Deselects every card, then walks from the last emptied slot (slot 0 if none) in the given
    /// direction, wrapping at both ends, and selects the first slot still holding a card. With
    /// three cards, _last = 1 and slots 1 and 0 empty, moving left visits 1, then 0, then wraps to
    /// 2 and selects it. The loop takes at most cards.Length steps, so if every slot is empty
    /// nothing is selected.
    /// </summary>
    public void SelectAndClear(bool left)
    {
        SelectionUtils.ShouldAnimate = false;

        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].Deselect();
        }

        int index = _last;

        if (index < 0)
        {
            index = 0;
        }

        for (int i = 0; i < cards.Length; i++)
        {
            if (_empty[index])
            {
                if (left)
                {
                    if (index == 0)
                    {
                        index = cards.Length - 1;
                    }
                    else
                    {
                        index--;
                    }
                }
                else
                {
                    if (index == cards.Length - 1)
                    {
                        index = 0;
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                cards[index].Select();
                return;
            }
        }
    }

    /// <summary>
    /// On success the slot becomes a placeholder; when coins or lives are short, the matching frame
    /// twitches instead, and any other result changes nothing here.
    /// </summary>
    public void ButtonPurchase(int index)
    {
        PurchaseResult result = _world.PurchaseUpgrade(index);

        if (result == PurchaseResult.Complete)
        {
            SetEmpty(index);

            return;
        }
        else if (result == PurchaseResult.Coins)
        {
            StartCoroutine(SelectionUtils.AnimateTwitch(moneyFrame, moneyTwitch));
        }
        else if (result == PurchaseResult.Lives)
        {
            StartCoroutine(SelectionUtils.AnimateTwitch(lifeFrame, lifeTwitch));
        }
    }

    public void ButtonReroll()
    {
        if (!_world.RerollShopUpgrades())
        {
            StartCoroutine(SelectionUtils.AnimateTwitch(moneyFrame, moneyTwitch));
        }
    }

    public void ButtonClose()
    {
        _world.CloseShopUpgrades();
    }

    public void Show(bool show, bool animated)
    {
        // Stops a slide still running so two coroutines never move the window at once; the stopped
        // slide never reaches its end, so this call sets the active state and card interactivity
        // itself.
        if (_coroutineShow != null)
        {
            StopCoroutine(_coroutineShow);
        }

        if (show)
        {
            gameObject.SetActive(true);

            _last = -1;

            // Cards stay non-interactive during the slide; LerpWindowPosition enables them and
            // selects a card once the window reaches windowPositions[1].
            if (animated)
            {
                window.localPosition = windowPositions[0];

                _coroutineShow = StartCoroutine(LerpWindowPosition(windowAnimation, windowPositions[0], windowPositions[1], true));

                for (int i = 0; i < cards.Length; i++)
                {
                    cards[i].SetInteractable(false);
                }
            }
            else
            {
                window.localPosition = windowPositions[1];

                for (int i = 0; i < cards.Length; i++)
                {
                    cards[i].SetInteractable(true);
                }
            }
        }
        else
        {
            if (animated)
            {
                window.localPosition = windowPositions[1];

                // Hiding takes 65% of the show time, so windowAnimation = 0.4 gives 0.26 seconds,
                // and the object is deactivated only when the slide ends.
                _coroutineShow = StartCoroutine(LerpWindowPosition(windowAnimation * 0.65f, windowPositions[1], windowPositions[0], false));
            }
            else
            {
                gameObject.SetActive(false);
            }

            for (int i = 0; i < cards.Length; i++)
            {
                cards[i].SetInteractable(false);
            }
        }
    }

    /// <summary>
    /// OpeningTown uses the first entries of cardPositions and backgroundSprites and hides the
    /// stats frame; every other type uses the second entries and shows the round number.
    /// </summary>
    public void ConfigureShop(int round, ShopType type)
    {
        _type = type;

        if (type == ShopType.OpeningTown)
        {
            title.text = "Choose One!";

            statsFrame.gameObject.SetActive(false);

            cardsFrame.gameObject.SetActive(true);
            cardsFrame.localPosition = cardPositions[0];

            backgroundImage.sprite = backgroundSprites[0];
        }
        else
        {
            title.text = string.Format("Round {0}", round);

            statsFrame.gameObject.SetActive(true);

            cardsFrame.gameObject.SetActive(true);
            cardsFrame.localPosition = cardPositions[1];

            backgroundImage.sprite = backgroundSprites[1];
        }
    }

    public void SetMoney(int num_coins, bool animate)
    {
        money.text = string.Format("{0}", num_coins);

        if (animate)
        {
            StartCoroutine(SelectionUtils.AnimatePulse(_moneyTransform, moneyPulse));
        }
    }

    public void SetLives(int num_lives, bool animate)
    {
        lives.text = string.Format("{0}", num_lives);

        if (animate)
        {
            StartCoroutine(SelectionUtils.AnimatePulse(_lifeTransform, lifePulse));
        }
    }

    /// <summary>
    /// Zero shows FREE; any other cost shows a dollar sign and the amount, in TextMeshPro rich text
    /// at size 43 on a second line.
    /// </summary>
    public void SetReroll(int coins)
    {
        if (coins == 0)
        {
            rerollText.text = "Reroll\n<size=43>FREE!</size>";
        }
        else
        {
            rerollText.text = string.Format("Reroll\n$<size=43>{0}</size>", coins);
        }
    }

    public void SetCard(int index, Upgrade upgrade, Sprite cover, UpgradePrice upgrade_price, bool reroll)
    {
        cards[index].gameObject.SetActive(true);

        cards[index].SetCard(upgrade, cover, upgrade_price);

        empties[index].gameObject.SetActive(false);

        _empty[index] = false;

        // A rerolled card is deselected and twitched, and the EventSystem selection is cleared so
        // no highlight stays on the replaced card.
        if (reroll)
        {
            cards[index].Deselect();
            cards[index].RerollTwitch();

            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public void SetCardPrice(int index, UpgradePrice price)
    {
        cards[index].SetPrice(price);
    }

    /// <summary>
    /// Marking the slot as the latest emptied one makes the next SelectAndClear search from here;
    /// the EventSystem selection is cleared because it pointed at the card just deactivated.
    /// </summary>
    public void SetEmpty(int index)
    {
        cards[index].gameObject.SetActive(false);
        empties[index].gameObject.SetActive(true);

        _empty[index] = true;
        _last = index;

        EventSystem.current.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Vector2.Lerp clamps t / time to 1, so the last frame may overrun time without passing end;
    /// the snap to end afterwards also covers a time of zero, where the loop never runs.
    /// </summary>
    private IEnumerator LerpWindowPosition(float time, Vector2 start, Vector2 end, bool active)
    {
        float t = 0.0f;

        while (t < time)
        {
            t += Time.deltaTime;

            window.localPosition = Vector2.Lerp(start, end, t / time); 

            yield return null;
        }

        window.localPosition = end;

        gameObject.SetActive(active);

        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].SetInteractable(active);
        }

        if (active)
        {
            SelectAndClear(false);
        }

        _coroutineShow = null;
    }

    private void Awake()
    {
        _moneyTransform = money.GetComponent<RectTransform>();
        _lifeTransform = lives.GetComponent<RectTransform>();

        _settings = Settings.Instance;

        _coroutineShow = null;
    }
}
