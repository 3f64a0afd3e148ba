/*
 * Each click looks up the memory text box again and turns it back one page.
 */
using UnityEngine;

public class PreviousButtonScript : ButtonScript
{
    private MemoryBox memBox;

    public override void Clicked()
    {
        memBox = GameObject.Find("MemTextBox").GetComponent<MemoryBox>();
        memBox.PreviousPage();
    }
}
