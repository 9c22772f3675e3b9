/*
 * Keeps a single static set of feature callbacks, bound by whichever feature wants the multiplier
 * wheel, and a scene instance that opens the wheel window when the static ShowMultiplierWheel
 * action is invoked. The window pulls display text and the starting amount through the GetBound...
 * methods and reports back through the BoundFeatureHandle... methods. When nothing is bound, each
 * of these returns a placeholder, false, or does nothing. Binding and showing are both skipped for
 * players below minLevelValue. The instance also remembers the last spun multiplier, clamped to at
 * least 1.
 */
using System;
using System.Collections;
using UnityEngine;

public class MultiplierWheelManager : MonoBehaviour {
    /// <summary>
    /// Starts as an empty delegate so invoking it before any manager subscribes does not throw;
    /// Awake adds the instance handler.
    /// </summary>
    public static Action ShowMultiplierWheel = delegate { };
    private static MultiplierWheelManager instance = null;
    public static int minLevelValue = 5;
    public bool queueTheWindow = true;
    private decimal lastMultiplierValue = 1m;
    /// <summary>
    /// Returns 1 when no manager instance exists, so callers multiplying by it leave amounts
    /// unchanged.
    /// </summary>
    public static decimal LastMultiplierValue 
    {
    	get 
    	{ 
    		if (instance == null)
    		{
    			return 1m;
    		}
    		else
    		{
    			return instance.lastMultiplierValue;
    		}
    	} 
    }
    private static MultiplierWheelCallbackInterface boundFeatureCallbacks = null;

    public static void BindToFeature(
        Func<string> getLocalizedFeatureName,
        Func<string> getLocalizedFeatureWin,
        Func<decimal> getInitialMultiplierAmount,
        Action<Hashtable> handleMultiplierClosed = null,
        Action<Hashtable> handleMultiplierSpun = null,
        Func<bool> showCollectionDisplay = null
    ) {
        BindToFeature(new MultiplierWheelCallbackInterface() {
            GetLocalizedFeatureName = getLocalizedFeatureName,
            GetLocalizedFeatureWin = getLocalizedFeatureWin,
            GetInitialMultiplierAmount = getInitialMultiplierAmount,
            HandleMultiplierClosed = handleMultiplierClosed,
            HandleMultiplierSpun = handleMultiplierSpun,
            ShowCollectionDisplay = showCollectionDisplay
        });
    }
    
    private static void BindToFeature(MultiplierWheelCallbackInterface callbacks) 
    {
    	// Low-level players get no binding at all, so with the default of 5 a level 4 player
    	// leaves boundFeatureCallbacks untouched and the window later sees the placeholder values.
    	if (App.Player.level < minLevelValue)
    	{
    		return;
    	}
    
        // Only one binding is held; a second bind logs an error and then replaces the first.
        if (boundFeatureCallbacks != null) {
            Debug.LogError("WARNING: Feature is attempting to bind to MultiplierWheelManager, but something is already bound. Overwriting previous binding. Is this desired?");
        }
        boundFeatureCallbacks = callbacks;
    }
    
    public static void UnbindToFeature
    ( 
        Func<string> getLocalizedFeatureName,
        Func<string> getLocalizedFeatureWin,
        Func<decimal> getInitialMultiplierAmount,
        Action<Hashtable> handleMultiplierClosed = null,
        Action<Hashtable> handleMultiplierSpun = null,
        Func<bool> showCollectionDisplay = null   
    )
    {
		if (boundFeatureCallbacks != null) 
		{
            // A binding is released only when the GetInitialMultiplierAmount delegate equals the
            // one passed in; the other arguments are not compared, so a feature whose binding was
            // replaced cannot unbind the newer one.
            if (boundFeatureCallbacks.GetInitialMultiplierAmount == getInitialMultiplierAmount) 
			{
                boundFeatureCallbacks.Clear();
                boundFeatureCallbacks = null;
            }
        }
    }
    
    public static string GetBoundFeatureName() {
        // nonstandard null check because delegates - http://msdn.microsoft.com/en-us/library/ms173147.aspx
       if ((boundFeatureCallbacks != null) && (boundFeatureCallbacks.GetLocalizedFeatureName != null)) { 
           return boundFeatureCallbacks.GetLocalizedFeatureName(); 
       } else { 
           return "BAD FEATURE NAME"; 
       }    
    }
    
    public static string GetBoundFeatureWin()
    {
       if ((boundFeatureCallbacks != null) && (boundFeatureCallbacks.GetLocalizedFeatureWin != null))
       {
           return boundFeatureCallbacks.GetLocalizedFeatureWin();
       } else {
           return "BAD FEATURE WIN";
       }        
    }
    
    public static decimal GetBoundFeatureInitialAmount() {
        if ((boundFeatureCallbacks != null) && (boundFeatureCallbacks.GetInitialMultiplierAmount != null))
       {
           return boundFeatureCallbacks.GetInitialMultiplierAmount();
       } else {
           return -768m;
       }       
    }
    
    /// <summary>
    /// Hands the window's close data to the bound feature; nothing happens if no close handler is
    /// bound.
    /// </summary>
    public static void BoundFeatureHandleMultiplierClosed(Hashtable data = null) {
        if ((boundFeatureCallbacks != null) && (boundFeatureCallbacks.HandleMultiplierClosed != null) ) {
            boundFeatureCallbacks.HandleMultiplierClosed(data);
        }
    }

    public static void BoundFeatureHandleMultiplierSpun(Hashtable data = null) {
        if ((boundFeatureCallbacks != null) && (boundFeatureCallbacks.HandleMultiplierSpun != null) )
        {
            // The multiplier is recorded only when a spin handler is bound and the data carries
            // the "multiplier" key; the window stores a decimal there, which the cast relies on.
            if ((data != null) && (data.ContainsKey("multiplier"))){
                // Math.Max keeps the stored value at least 1, so a 0.5 wedge is recorded as 1.
                MultiplierWheelManager.instance.lastMultiplierValue = Math.Max((decimal)data["multiplier"], 1m);
            }
            boundFeatureCallbacks.HandleMultiplierSpun(data);
        }
    }
    
    public static bool ShowCollectionDisplay() 
    {
    	if((boundFeatureCallbacks != null) && (boundFeatureCallbacks.ShowCollectionDisplay != null))
    	{
    		return boundFeatureCallbacks.ShowCollectionDisplay();
    	}
    	else
    	{
    		return false;
    	}
    }
    
    /// <summary>
    /// The most recently awakened manager becomes the static instance used by LastMultiplierValue
    /// and the spin handler.
    /// </summary>
    void Awake() 
    {
        instance = this;
        ShowMultiplierWheel += this.onShowMultiplierWheel;
    }
    
    /// <summary>
    /// Destroying the manager drops whatever binding is current, whichever feature made it.
    /// </summary>
    void OnDestroy() 
    {
        ShowMultiplierWheel -= this.onShowMultiplierWheel;
        if (boundFeatureCallbacks != null)
        {
            boundFeatureCallbacks.Clear();
        }
        boundFeatureCallbacks = null;
    }

    private void onShowMultiplierWheel() 
    {
    	if (App.Player.level < minLevelValue)
    	{
    		return;
    	}
    	
        // recommend try/catching to make sure things are bound
        if (boundFeatureCallbacks == null) {
            Debug.LogError("You seem to want to show the Multiplier Wheel without providing any feature callbacks. You should probably provide some callbacks.");
        }
        // A missing binding is only logged; the window still opens. When queueTheWindow is false
        // the window's GameObject is activated directly from GetWindow instead of going through
        // EnableWindow.
        if (queueTheWindow)
        {
            ConnectionlessPopupManager.EnableWindow<MultiplierWheelWindow>();
        }
        else
        {
            NGUITools.SetActive(ConnectionlessPopupManager.GetWindow<MultiplierWheelWindow>().gameObject, true);
        }
    }
}
