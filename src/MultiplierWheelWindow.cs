/*
 * Runs the multiplier wheel popup: on each enable it picks a credits package to sell as the price
 * of one spin, shows the bound feature's win, and switches between a spin panel and a purchase
 * panel. Spinning with no spins left opens the purchase panel. Buying goes through
 * MultiplierWheelPurchaseHandler, and its result returns through the static HandlePurchased and
 * HandlePurchaseFailed actions, where a price matching the offered one grants a spin. A spin takes
 * its result index from Economy, SpinnableWheelManager animates to it, and onSpinEnd multiplies
 * currentAmount by the landed wedge, reports it to MultiplierWheelManager and saves the player.
 * Closing hands the amount and last multiplier to the bound feature.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class MultiplierWheelWindow : ConnectionlessPopupSingleton<MultiplierWheelWindow>
{
    public SpinnableWheelManager spinnableWheel;
    public GameObject wheelSpinPopup;
    public GameObject wheelPurchasePopup;
    public GameObject spinButton;
    public UILabel winAmountText;
    public UILabel purchaseText;
    public UILabel winTypeText;
    public UILabel leftSpinsCounterText;
    public TickUpLabel winAmountCountup;
    public UILabel multiplyYourWinTypeText;
    public GameObject cancelButton;
    public UILabel purchaseDescriptionText;
    public UILabel packageCreditsAmountText;
    public UILabel packagePriceText;
    public UILabel multiplyYourText;
    public UILabel featureToMultiplyText;
    public GameObject purchaseButton;
    public GameObject closePurchaseButton;
    public BigWinCollectionDisplay collectionDisplay;
    private bool initialized;
    private decimal currentAmount;
    public LightEffects lightEffects;
    public ParticleSystem fallingCoinsEffect;
    private string storePackageID; // sku of purchase package being displayed
    private int spinsCount;
    /// <summary>
    /// Placeholder values only; setupUI runs calculateUnlockPrice before anything shows them.
    /// </summary>
    private float unlockPrice = 9.99f;
    private decimal creditsEarned = 20000000;
    private UIButton puchaseButtonUIButton;
    /// <summary>
    /// Index of the offered package within the price-sorted package list from the last
    /// calculateUnlockPrice call.
    /// </summary>
    public static int priceIndex = 0;
    /// <summary>
    /// Empty delegates let MultiplierWheelPurchaseHandler invoke these even when no window has
    /// subscribed.
    /// </summary>
    public static Action<float> HandlePurchased = delegate { };
    public static Action HandlePurchaseFailed = delegate { };
 
    private void Awake() 
    {
        UIEventListener.Get(purchaseButton).onClick += this.onPurchaseClicked;
        UIEventListener.Get(spinButton).onClick += this.onSpinClicked;
        UIEventListener.Get(cancelButton).onClick += this.onCloseClicked;
        UIEventListener.Get(closePurchaseButton).onClick += this.onClosePurchaseClicked;
        HandlePurchased += handlePurchased;
        HandlePurchaseFailed += handlePurchaseFailed;
        spinnableWheel.onPunchComplete += this.onSpinEnd;
        
        Destroy(purchaseButton.GetComponent<ButtonOpenStore>()); // Don't want multiplier wheel to open the store.
        puchaseButtonUIButton = purchaseButton.GetComponent<UIButton>();
    }
    
    void OnDestroy()
    {
        lightEffects.ForceStopAllAnimations();
        UIEventListener.Get(spinButton).onClick -= this.onSpinClicked;
        UIEventListener.Get(cancelButton).onClick -= this.onCloseClicked;
        NotificationCenter.DefaultCenter.RemoveObserver(this, "OnStoreClose");
        HandlePurchased -= handlePurchased;
        HandlePurchaseFailed -= handlePurchaseFailed;
    }

    private void OnEnable() 
    {   
        // The wheel's wedges are built once per window lifetime; later enables only refresh the UI
        // and the price.
        if(!initialized) 
        {
            initialized = true;
            Economy.constructMultiplierWheel();
            // One decimal then "X" on a new line; WheelWedgeData drops the ".0" for whole values,
            // so a wedge of 2 reads "2" and 1.5 reads "1.5".
            spinnableWheel.Initialize(Economy.multiplierWheel.ToArray(),"{0:0.0}\nX");
        }
        setupUI();
        NGUITools.SetActive(collectionDisplay.gameObject, MultiplierWheelManager.ShowCollectionDisplay());
        collectionDisplay.setupUI();
    }

    /// <summary>
    /// Chooses which credits package a spin costs and stores its price, credits including the VIP
    /// bonus, index and package id.
    /// </summary>
    private void calculateUnlockPrice()
    {
        float playerLastPurchasePrice = App.Player.LastPurchasePrice;
        List<PurchaseModel> storePurchasePackages = StoreController.GetDisplayPurchases(
            Consumable.credits, 6, PackagePreference.LAST_PURCHASE); // 6 is low value (omitting 1.99)

        //Find all occurrences of sale prices greater than player's last purchase price and assign weights
        RandomSet randomSet = new RandomSet();
        int packageCount = storePurchasePackages.Count;

        // Sorts packages by ascending sale price, so lower indices are cheaper.
        storePurchasePackages.Sort(delegate(PurchaseModel x, PurchaseModel y) 
        { 
            return x.SalePrice > y.SalePrice ? 1 : -1;   
        });

        // Stays 0 unless a package priced 9.99 exists; with several, the last such index wins.
        int defaultIndex = 0;
        for (int i = 0; i < packageCount; i++)
        {
            if (storePurchasePackages[i].SalePrice >= playerLastPurchasePrice)
            {
                // Only packages at or above the player's last purchase price enter the roll,
                // weighted 2^(count−i) so cheaper ones weigh more; with 6 packages, indices 0 to 5
                // get 64, 32, 16, 8, 4, 2.
                randomSet.add(i, (int)Mathf.Pow(2f, packageCount - i));
            }
            if (Mathf.Approximately(storePurchasePackages[i].SalePrice, 9.99f))
            {
                defaultIndex = i;
            }

        }
        int selectedPurchaseIndex = randomSet.roll(false);
        int finalPurchaseIndex = defaultIndex;

        // A rolled package below 9.99 is rejected in favour of defaultIndex; for example a last
        // purchase of 0 lets every package qualify, and rolling a 4.99 package still ends on the
        // 9.99 one.
        if (storePurchasePackages[selectedPurchaseIndex].SalePrice >= 9.99)
        {
            finalPurchaseIndex = selectedPurchaseIndex;
        }

        unlockPrice = storePurchasePackages[finalPurchaseIndex].SalePrice;
        // The credits shown include the VIP bonus that VipHandler computes for the package amount.
        creditsEarned = storePurchasePackages[finalPurchaseIndex].Amount + VipHandler.Instance.GetAdditionalAmountByAmount(storePurchasePackages[finalPurchaseIndex].Amount, true);
        priceIndex = finalPurchaseIndex;
        // This id is what onPurchaseClicked buys, so it must match the price shown.
        storePackageID = storePurchasePackages[finalPurchaseIndex].Id;
    }

    private void setupUI() 
    {
        // Re-rolls the offered package on every enable, so the price can differ between openings.
        calculateUnlockPrice();
        
        Localization localize = Localization.instance;

        string featureWin = MultiplierWheelManager.GetBoundFeatureWin();
        
        winTypeText.text = featureWin;
        multiplyYourWinTypeText.text = string.Format(localize.Get("multiplyYourWinType", "MULTIPLY YOUR {0}"), featureWin);

        // Without a bound feature this is the manager's placeholder amount.
        currentAmount = MultiplierWheelManager.GetBoundFeatureInitialAmount();
        winAmountCountup.TickTo(currentAmount, Game.numberFormatInt, TickUpLabel.TickOptions.TickUpOnly);

        lightEffects.PlayIdleAnimations();
        // The same localized line is reused with an empty argument, and the feature name goes in
        // its own label just below.
        multiplyYourText.text = string.Format(localize.Get("multiplyYourWinType", "MULTIPLY YOUR {0}"), string.Empty);
        featureToMultiplyText.text = featureWin;
        updatePurchaseRelatedUI();
        updateUIRelatedSpins();
        // The window always opens on the spin panel.
        showPopUp(wheelSpinPopup);
    }

    private void updatePurchaseRelatedUI()
    {
        purchaseDescriptionText.text = string.Format(Localization.instance.Get("spins_purchase_description", "Make a ${0} purchase right now and \nget 1 spin on the Multiplier Wheel.\nHow big can you make your {1}"), unlockPrice, MultiplierWheelManager.GetBoundFeatureName());
        packageCreditsAmountText.text = creditsEarned.ToString("#,##0");
        packagePriceText.text = unlockPrice.ToString("$#0.00");
    }

    /// <summary>
    /// Cancel appears only with zero spins, so the window cannot be cancelled while bought spins
    /// remain; the label says "SPIN" at exactly 1 and "SPINS" above that.
    /// </summary>
    private void updateUIRelatedSpins()
    {
        NGUITools.SetActive(cancelButton.gameObject, spinsCount == 0);
        NGUITools.SetActive(leftSpinsCounterText.gameObject, spinsCount > 0);
        leftSpinsCounterText.text = string.Format(Localization.Localize("spins_remaining", "{0} {1} REMAINING"), spinsCount, Localization.Localize(spinsCount > 1 ? "spins" : "spin", spinsCount > 1 ? "SPINS" : "SPIN"));
    }

    /// <summary>
    /// Does not close the window itself; it passes "currentAmount" and "last_multiplier" to the
    /// bound feature's close handler.
    /// </summary>
    private void onCloseClicked(GameObject sender) 
    {
        if (wheelSpinPopup.activeSelf) 
        {
            lightEffects.ForceStopAllAnimations();
        }

        Hashtable data = new Hashtable();
        data.Add("currentAmount", currentAmount);
        data.Add("last_multiplier", spinnableWheel.getLastWedgeValue());

        MultiplierWheelManager.BoundFeatureHandleMultiplierClosed(data);
    }
    
    private void onClosePurchaseClicked(GameObject sender) 
    {
        showPopUp(wheelSpinPopup);
    }

    private void onPurchaseClicked(GameObject sender) 
    {
        // The button stays disabled until handlePurchased or handlePurchaseFailed re-enables it,
        // so a second purchase cannot start meanwhile.
        puchaseButtonUIButton.isEnabled = false;
        MultiplierWheelPurchaseHandler.Instance.Purchase(storePackageID);
    }

    private void onSpinClicked(GameObject sender) 
    {
        if (spinsCount > 0) 
        {
            // Economy picks the result before the animation starts; the wheel only animates to
            // that index.
            Economy.spinMultiplierWheel();
            spinnableWheel.Spin(Economy.multiplierWheelResultIndex);
            lightEffects.PlaySpinAnimation();
            // The spin button stays unclickable until onSpinEnd, and the spin count drops only
            // there.
            spinButton.gameObject.collider.enabled = false;
        } 
        else 
        {
            if (wheelSpinPopup.activeSelf) 
            {
                lightEffects.ForceStopAllAnimations();
            }
            showPopUp(wheelPurchasePopup);
        }
    }

    private void handlePurchased(float purchasePrice) 
    {
        // Only a purchase whose price matches the current offer grants a spin; any purchase
        // re-enables the button and re-rolls the offer.
        if (Mathf.Approximately(purchasePrice, unlockPrice)) 
        {
            spinsCount++;
            updateUIRelatedSpins();
            showPopUp(wheelSpinPopup);
        }
        puchaseButtonUIButton.isEnabled = true;
        calculateUnlockPrice();
        updatePurchaseRelatedUI();
    }

    private void handlePurchaseFailed() 
    {
        puchaseButtonUIButton.isEnabled = true;
    }

    private void onSpinEnd() {
        //Need to set the new win from this.
        decimal startWin = currentAmount; 
              
        // For example 1,000,000 on a 2.5 wedge becomes 2,500,000.
        currentAmount *= spinnableWheel.getLastWedgeValue();
        winAmountCountup.TickTo(currentAmount, Game.numberFormatInt, TickUpLabel.TickOptions.TickTo);
        spinsCount--;
        
        updateUIRelatedSpins();
        spinButton.gameObject.collider.enabled = true;
        
        // MultiplierWheelManager reads the "multiplier" key to update its last multiplier value.
        Hashtable data = new Hashtable();
        data.Add("newreward", currentAmount);
        data.Add("multiplier", spinnableWheel.getLastWedgeValue());
        MultiplierWheelManager.BoundFeatureHandleMultiplierSpun(data);

        App.Player.SaveState();
        lightEffects.PlayIdleAnimations();
        
        // A wedge of exactly 1 leaves the amount unchanged, so no coins fall and nothing is saved
        // to the collection; the save also needs ShowCollectionDisplay to be true.
        if (startWin != currentAmount) 
        {
            fallingCoinsEffect.Play();
            if(!MultiplierWheelManager.ShowCollectionDisplay())
            {
                return;
            }
            BigWinCollectionsManager.saveWin(BigWinCollectionsManager.lastMachineName, currentAmount);
            collectionDisplay.updateUI();
        }
    }
    
    void OnDisable()
    {
        // Closing the window asks the player stats to refresh and, when a chain bonus is active,
        // opens its window.
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");                
        if (ChainBonusHandler.isBonusEnabled)
        {            
            StoreViewUI.GetInstance().ShowChainBonusWindow();
        }
    }

    /// <summary>
    /// Exactly one of the two panels ends up active; passing any other object hides both.
    /// </summary>
    private void showPopUp(GameObject wheelPopUp) 
    {
        NGUITools.SetActive(wheelSpinPopup, wheelPopUp == wheelSpinPopup);
        NGUITools.SetActive(wheelPurchasePopup, wheelPopUp == wheelPurchasePopup);
    }
}
