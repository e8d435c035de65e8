/*
 * Moves the object by the delta of each drag event, scaled from screen pixels to a layout 720
 * units high. The click and press handlers are registered but do nothing.
 */
using UnityEngine;

/// <summary>
/// Lets a UI object be dragged by touch
/// </summary>
public class DragObject : MonoBehaviour
{
    float mLastJoinTaxiu = 0;

    void Start()
    {
            UIEventListener.Get(this.gameObject).onClick = OnClickCard;
            UIEventListener.Get(this.gameObject).onDrag = OnDragCard;
            UIEventListener.Get(this.gameObject).onPress = OnPressCard;
    }

    /// <summary>
    /// For example, on a screen 1440 pixels high, a 10-pixel drag moves the object 5 units.
    /// </summary>
    public float AdjustScreenTouchValue(float input)
    {
        return input*(720f/Screen.height); // adjust to 720 height
    }

    public void OnClickCard (GameObject go)
    {
    }

    public void OnDragCard(GameObject go, Vector2 delta)
    {
        Vector3 pos = go.transform.localPosition;
        // Assigning a Vector2 sets the local z position to 0.
        go.transform.localPosition = new Vector2(pos.x + AdjustScreenTouchValue(delta.x), pos.y + AdjustScreenTouchValue(delta.y));
    }

    public void OnPressCard(GameObject go, bool press) { }
}
