/*
 * Pages through the RankInformation panels with left and right buttons, showing one panel at a
 * time; currentPage is 1-based. SetText fills every page once, then returns to page 1. Each page
 * change hides all panels, shows the current one, updates the arrows through CheckEdge and calls
 * CheckRankInfo. CheckRankInfo compares the page with RankController.GetCurrentRank. The current
 * rank's page gets the shared slider moved under its Top and filled in, later pages show their
 * price panel, and earlier pages show the unlocked text.
 */
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class RankManager : MonoBehaviour
{
    /// <summary>
    /// The left button.
    /// </summary>
    public Button left;
    /// <summary>
    /// The right button.
    /// </summary>
    public Button right;
    /// <summary>
    /// Page p (1-based) shows ranks[p - 1].
    /// </summary>
    public List<RankInformation> ranks;
    /// <summary>
    /// The current page.
    /// </summary>
    private int currentPage;
    public Slider slider;
    public Text textOfRank;
    public Text rankText;
    public string youWillUnlockText;
    public string youUnlockedText;
    public RankController rankController;

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Keeps SetText from creating the blocks again on later calls, because RankInformation.SetText
    /// appends blocks without clearing.
    /// </summary>
    bool needSetRanksText = true;
    public void SetText()
    {
        // Add text to instances
        if (this.needSetRanksText)
        {
            for (int i = 0; i < this.ranks.Count; i++)
            {
                this.ranks[i].SetText(i);
            }
        }
        this.needSetRanksText = false;
        // Every call to SetText returns to the first page.
        this.currentPage = 1;
        for (int i = 0; i < this.ranks.Count; i++)
        {
            this.ranks[i].gameObject.SetActive(false);
        }

        this.CheckEdge();
        this.ranks[currentPage - 1].gameObject.SetActive(true);
        this.CheckRankInfo(this.currentPage);
    }

    public void CheckRankInfo(int index)
    {
        index--;
        // Page p is matched with rank p. Example: at rank 2, page 2 gets the slider and the title
        // youWillUnlockText followed by 3, page 3 shows its price panel, and page 1 reads
        // youUnlockedText.
        if (index + 1 == this.rankController.GetCurrentRank())
        {
            // Draws the progress into this manager's slider and texts rather than RankController's
            // own.
            this.rankController.UpdateSlider(this.rankController.CountOfPoints, this.slider, this.textOfRank, this.rankText);
            this.ranks[index].titleTextInfo.text = this.youWillUnlockText + " " + (index + 2);
            this.ranks[index].pricePanel.SetActive(false);
            // The slider keeps its world position when it is reparented, so its anchored position
            // is set again right after the branch.
            this.slider.transform.SetParent(this.ranks[index].Top);
            this.slider.gameObject.SetActive(true);
        }
        else if (index + 1 > this.rankController.GetCurrentRank())
        {
            this.ranks[index].pricePanel.SetActive(true);
            this.ranks[index].titleTextInfo.text = this.youWillUnlockText + " " + (index + 2);
            this.slider.gameObject.SetActive(false);
        }
        else
        {
            this.slider.gameObject.SetActive(false);
            this.ranks[index].pricePanel.SetActive(false);
            this.ranks[index].titleTextInfo.text = this.youUnlockedText;
        }
        (this.slider.transform as RectTransform).anchoredPosition = new Vector3(-56, -11, 0);
    }

    /// <summary>
    /// On the left button click.
    /// </summary>
    public void SwipeLeft()
    {
        this.CheckEdge();
        // Nothing here bounds currentPage. Hiding the arrows in CheckEdge is what keeps clicks
        // inside 1..ranks.Count.
        this.currentPage--;
        for (int i = 0; i < this.ranks.Count; i++)
        {
            this.ranks[i].gameObject.SetActive(false);
        }
        this.ranks[currentPage - 1].gameObject.SetActive(true);
        this.CheckEdge();
        // Refreshes the slider, price panel and title for the newly shown page.
        this.CheckRankInfo(this.currentPage);
    }
    /// <summary>
    /// On the right button click.
    /// </summary>
    public void SwipeRight()
    {
        this.CheckEdge();
        // The right arrow is hidden on the last page, which keeps this index inside the ranks
        // list.
        this.currentPage++;
        for (int i = 0; i < this.ranks.Count; i++)
        {
            this.ranks[i].gameObject.SetActive(false);
        }
        this.ranks[currentPage - 1].gameObject.SetActive(true);
        this.CheckEdge();
        this.CheckRankInfo(this.currentPage);
    }
    /// <summary>
    /// Checks the edge.
    /// </summary>
    private void CheckEdge()
    {
        // The page 1 check comes first, so the first page always hides the left arrow and shows
        // the right one.
        if (this.currentPage == 1)
        {
            this.left.gameObject.SetActive(false);
            this.right.gameObject.SetActive(true);
        }
        else if (this.currentPage == this.ranks.Count)
        {
            this.left.gameObject.SetActive(true);
            this.right.gameObject.SetActive(false);
        }
        else
        {
            this.left.gameObject.SetActive(true);
            this.right.gameObject.SetActive(true);
        }
    }
}
