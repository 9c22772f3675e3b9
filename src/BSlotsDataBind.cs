using UnityEngine;
using bslots = pririto.bslots;

// MonoBehaviour helper class for binding data to a gameObject.
// This is a nice abstraction of the original StatsBinder class, which was a 
// num pad that assumed a monolithic class that knew about all the statistics in the game. 
public class BSlotsDataBind : MonoBehaviour
{
	public string key;
	public string index;
	public string innerIndex;
    public GameObject eventReceiver;
    public string callWhenFinished;

    void Awake()
    {
        // Binds again on OnDataReady, so a label enabled before the data handler existed fills in.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    void OnDataReady(Notification notification)
    {
        bindData();
    }

	// Use this for initialization
	void OnEnable ()
	{
		bindData();
	}
	
	public void Refresh ()
	{
		bindData();
	}
	
	void bindData ()
	{
	    // Nothing is bound until SlotsApp has created the data handler.
	    if (SlotsApp.Data == null)
	    {
	        return;
	    }
		var dataStr = SlotsApp.Data.getDataForKey(key, index, innerIndex);
		
		// Needs a UILabel on this same object, or setting the text throws.
		UILabel labelObject = gameObject.GetComponent<UILabel>();
		
		labelObject.text = dataStr;
		
		// The callback goes to eventReceiver when set, and to this object otherwise. A missing
		// receiver is ignored.
		GameObject objRef = ( eventReceiver != null ) ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty( callWhenFinished ))
		{
			objRef.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
