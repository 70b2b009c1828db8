// Replaces the asset-store AutoFlip script, written from the Notebook's calls: a book of a set
// number of pages whose turn takes a set time; the page changes when the turn ends.
using UnityEngine;

public class AutoFlip : MonoBehaviour
{
    public int pageCount = 4;
    public float pageFlipTime = 1;
    public int currentPage;
    public bool IsFlipping;

    private int direction;
    private float flipEnd;

    public bool IsFirstPage { get { return currentPage == 0; } }
    public bool IsLastPage { get { return currentPage == pageCount - 1; } }

    public void FlipRightPage()
    {
        StartFlip(1, IsLastPage);
    }

    public void FlipLeftPage()
    {
        StartFlip(-1, IsFirstPage);
    }

    // No turn past either end.
    void StartFlip(int towards, bool atEnd)
    {
        if (IsFlipping || atEnd)
        {
            return;
        }
        IsFlipping = true;
        direction = towards;
        flipEnd = Time.time + pageFlipTime;
    }

    void Update()
    {
        if (IsFlipping && Time.time + 0.001f >= flipEnd)
        {
            currentPage += direction;
            IsFlipping = false;
        }
    }
}
