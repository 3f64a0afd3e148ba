using UnityEngine;

/// <summary>
/// The lesson notebook on "MemTextBox": its children are the pages, in order, and each page's
/// children are its lines. One page is shown at a time; lines are revealed by index.
/// </summary>
public class MemoryBox : MonoBehaviour
{
    private Transform[] pages;
    private int current;

    void Awake()
    {
        pages = new Transform[transform.childCount];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = transform.GetChild(i);
        }
        current = 0;
        for (int i = pages.Length - 1; i >= 0; i--)
        {
            if (pages[i].gameObject.activeSelf)
                current = i;
        }
        ShowPage(current);
    }

    /// <summary>
    /// Shows the page with this name.
    /// </summary>
    public void setActivePage(string page)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].name == page)
                ShowPage(i);
        }
    }

    /// <summary>
    /// Shows the shown page's lines with index up to n and hides the rest.
    /// </summary>
    public void setActiveLines(int n)
    {
        Transform page = pages[current];
        for (int i = 0; i < page.childCount; i++)
        {
            page.GetChild(i).gameObject.SetActive(i <= n);
        }
    }

    /// <summary>
    /// Shows the page before the shown one; stays on the first page.
    /// </summary>
    public void PreviousPage()
    {
        if (current > 0)
            ShowPage(current - 1);
    }

    private void ShowPage(int index)
    {
        current = index;
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].gameObject.SetActive(i == index);
        }
    }
}
