using UnityEngine;

public class BtnLineDemo : MonoBehaviour
{
    GroupLineDemo listener;
    /// <summary>
    /// Stays -1 until SetListener assigns the list position.
    /// </summary>
    public int index = -1;

	// Use this for initialization
	void Start ()
    {

	}

    public void SetListener(GroupLineDemo listener, int i)
    {
        this.listener = listener;
        index = i;
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ClickMe()
    {
        // Clicks before SetListener has been called do nothing.
        if (listener != null)
        {
            listener.SelectDemo(index);
        }
    }
}
