using UnityEngine;

public class CardIcon : MonoBehaviour
{
    private static CardIcon pInstance = null;
    /// <summary>
    /// Start sets pInstance to the live component. If this is called before that, it looks up the
    /// live component in the scene; only if none exists does it create the instance with new, which
    /// gives a MonoBehaviour not attached to any GameObject.
    /// </summary>
    public static CardIcon GetInstance()
    {
        if(pInstance == null)
        {
	        pInstance = FindObjectOfType<CardIcon>();
	        if(pInstance == null)
	            pInstance = new CardIcon();
		}
        return pInstance;
    }

	void OnDestroy()
	{
		pInstance = null;
	}

    void Start()
    {
        pInstance = this;
    }

    public delegate void SelectIconDelegate(int value);
    public event SelectIconDelegate Event;

    public void CallBackSelectItem(UnityEngine.GameObject button)
    {
        int nSelectedIndex = int.Parse(button.gameObject.name);

        // If no handler is subscribed, Event is null and this throws. The button's name must parse
        // as an int.
        this.Event(nSelectedIndex);
    }

}
