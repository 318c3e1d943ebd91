/*
 * Runs a paged hero picker on a ScrollRect. Start precomputes one container position per page. The
 * drag callbacks stop or start an eased snap to the nearest page in Update, and that snap also
 * chooses currentIndex. After each snap, the button and labels are rebuilt from Items and the
 * player's current hero. What handles the button press by buying with coins, asking for an ad
 * reward or selecting the hero. Start must run before the drag and button callbacks, since they
 * use the ScrollRect, positions and player it looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class HorizontalScrollSnap : MonoBehaviour {

	[Tooltip("how many screens or pages are there within the content")]
	public int Screens = 1;
    [Tooltip("the container the screens or pages belong to")]
    public Transform ScreensContainer;
    [Tooltip("which screen or page to start on")]
    public int StartingScreen = 1;

    public Text buttonText;
    public Text heroName;
    public Text unlockText;

    private List<Vector3> m_Positions;
    private ScrollRect m_ScrollRect;
    private Vector3 m_LerpTarget;
    private bool m_Lerp;
    private RectTransform m_ScrollViewRectTrans;

    public int pageSize;

    private int currentIndex;

    private PlayerController player;

    public AudioClip cashSound;

    private MyAnalytics anal;

    void Start () {
        anal = GameObject.FindGameObjectWithTag("Managers").GetComponent<MyAnalytics>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		m_ScrollRect = gameObject.GetComponent<ScrollRect>();
        m_ScrollViewRectTrans = gameObject.GetComponent<RectTransform>();
        // Inertia is turned off so the content stops where the finger lets go, and the snap in
        // Update alone settles it.
        m_ScrollRect.inertia = false;

        m_Lerp = false;

        m_Positions = new List<Vector3>();
        if (Screens > 0)
        {
            // first page
            Vector3 min = ScreensContainer.localPosition;
            // last page
            Vector3 max = ScreensContainer.localPosition + new Vector3(-1 * (Screens - 1) * pageSize, 0, 0);
            // all pages in between, if any
            for (int i = 0; i < Screens; i++)
            {
                // A single page sits at 0.
                float horizontalPosition = Screens > 1 ? (float)i / (Screens - 1) : 0;
                m_ScrollRect.horizontalNormalizedPosition = horizontalPosition;
                m_Positions.Add(Vector3.Lerp(min, max, horizontalPosition));
            }
        }
        // StartingScreen counts from 1, so StartingScreen 2 of 3 pages gives a normalized position
        // of 0.5. The values set inside the loop above are all replaced by this one.
        m_ScrollRect.horizontalNormalizedPosition = Screens > 1 ? (float)(StartingScreen - 1) / (Screens - 1) : 0;


        UpdateButtonText();
        UpdateHeroName();

	}

    void Update()
    {
        if (m_Lerp)
        {
            // Each frame closes 10 × deltaTime of the remaining gap, which is about a sixth of it
            // at 60 fps, so the approach slows as it nears the target. The easing ends once the
            // container is within 0.001.
            ScreensContainer.localPosition = Vector3.Lerp(ScreensContainer.localPosition, m_LerpTarget, 10f * Time.deltaTime);
            if (Vector3.Distance(ScreensContainer.localPosition, m_LerpTarget) < 0.001f)
            {
                m_Lerp = false;
            }
        }
    }

    public void UpdateButtonText()
    {
        bool locked = Items.instance.HeroLocked(currentIndex);
        // Index 0 is treated as available even when Items reports it locked. A locked hero shows a
        // coin price when affordable, a video offer for unlock type 3, or a disabled Locked button
        // otherwise.
        if (locked && currentIndex != 0)
        {
            
            if (CanBuyWithCoins(currentIndex))
            {
                buttonText.text = "Unlock - " + Items.instance.CoinCost(currentIndex) + " Coins";
                buttonText.GetComponentInParent<Button>().interactable = true;
            }
            else if (Items.instance.GetHero(currentIndex).unlockType == 3)
            {
                // Ad heroes (unlock type 3) stay pressable, so What() can ask for the video.
                buttonText.text = "Unlock - Video";
                buttonText.GetComponentInParent<Button>().interactable = true;
            }
            else
            {
                buttonText.GetComponentInParent<Button>().interactable = false;
                buttonText.text = "Locked";
            }
        }
        else
        {
            buttonText.GetComponentInParent<Button>().interactable = true;
            if (player.GetCurrentHero() == currentIndex)
            {
                
                buttonText.text = "Selected";
            }
            else
            {
                buttonText.text = "Select";
            }
        }
    }

    void MakeButtonSelectable()
    {
        buttonText.GetComponentInParent<Button>().interactable = true;
        buttonText.text = "Select";
        unlockText.text = "Unlocked";
    }

    /// <summary>
    /// Both conditions must hold: the hero must be coin-unlockable and the coins must cover the
    /// cost. With a cost of 500, exactly 500 coins is enough.
    /// </summary>
    bool CanBuyWithCoins(int index)
    {
        if(!Items.instance.CoinUnlockable(index))
        {
            return false;
        }
        if(ScoreManager.instance.GetCurrentCoin() >= Items.instance.CoinCost(index))
        {
            return true;
        }
        return false;
    }

    public void UpdateHeroName()
    {
        Items.Heroes hero = Items.instance.GetHero(currentIndex);
        heroName.text = hero.name;
        // A requirement of zero or less leaves the number out of the message.
        string requirement = hero.unlockRequirement > 0 ? hero.unlockRequirement.ToString() : string.Empty;
        if (Items.instance.HeroLocked(currentIndex))
        {
            unlockText.text = "Use " + requirement + " coins to unlock!";
        }
        else
        {
            unlockText.text = "Unlocked";
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start on the first activation, when player is still unset. The
        // refresh is therefore skipped then and done on later activations.
        if (player)
        {
            UpdateButtonText();
            UpdateHeroName();
        }
    }

    public void DragEnd()
    {
        // The snap target and the page index are chosen only when horizontal scrolling is on.
        // FindClosestFrom sets currentIndex as it goes, so the labels refreshed after it describe
        // the page being snapped to.
        if (m_ScrollRect.horizontal)
        {
            m_Lerp = true;
            m_LerpTarget = FindClosestFrom(ScreensContainer.localPosition, m_Positions);

            UpdateButtonText();
            UpdateHeroName();
        }
    }


    public void OnDrag()
    {
        // Stops any snap in progress so the easing does not pull against the finger.
        m_Lerp = false;
    }

    Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
    {
        Vector3 closest = Vector3.zero;
        float distance = Mathf.Infinity;
        int i = 0;
        // Walks the stored page positions, keeping the nearest one and its index. The strict
        // less-than means the first of two equally near pages wins.
        foreach (Vector3 position in m_Positions)
        {
            if (Vector3.Distance(start, position) < distance)
            {
                distance = Vector3.Distance(start, position);
                closest = position;
                currentIndex = i;
            }
            i++;
        }
        return closest;
    }

    public int GetCurrentSelected()
    {
        return currentIndex;
    }

    public void What()
    {
        bool locked = Items.instance.HeroLocked(currentIndex);
        // For a locked hero that coins cannot buy, the press goes to CBAdManager.RewardHeroForAd.
        // The button is switched to Select right away, without waiting for any result.
        if (locked)
        {
            if (CanBuyWithCoins(currentIndex))
            {
                AudioSource.PlayClipAtPoint(cashSound, GameController.SOUND);
                Items.instance.CoinUnlock(currentIndex);
                anal.LogClick("CoinUnlock_" + currentIndex);
                MakeButtonSelectable();
            }
            else
            {
                CBAdManager.instance.RewardHeroForAd(currentIndex);
                anal.LogClick("AdUnlock_" + currentIndex);
                MakeButtonSelectable();
            }
            

        }
        else
        {
            player.SetHero(currentIndex);
            buttonText.text = "Selected";
            anal.LogClick("select_" + currentIndex);
        }
        

    }


}
