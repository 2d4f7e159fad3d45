// Stand-in for the circular menu widget: its buttons are its child objects, shown and hidden as a
// whole, without the widget's animation.
using UnityEngine;

public class CircularMenu : MonoBehaviour
{
    public void ShowMenu(bool animate) => show(true);
    public void HideMenu(bool animate) => show(false);

    void show(bool visible)
    {
        foreach (Transform button in transform) button.gameObject.SetActive(visible);
    }
}
