/*
 * Builds a wheel from an array of decimal values, one wedge child per value laid out by
 * UIRadialGrid, and styles each wedge from the colour preset whose value equals it. Spin(index)
 * chains three tweens on the grid's transform: a relative windup by startForce, a turn to
 * extraRotations full turns plus the target wedge's angle, then a relative punch by stopForce,
 * after which the rotation snaps to the wedge's angle. Each stage end raises a public action such
 * as onSpinComplete or onPunchComplete for listeners like the multiplier window. Initialize must
 * run before Spin, UpdateData or getLastWedgeValue.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpinnableWheelManager : MonoBehaviour
{
    /// <summary>
    /// One preset per distinct wedge value; a non-empty uniqueName makes the wedge show the jackpot
    /// sprite instead of these colours.
    /// </summary>
    [System.Serializable]
    public class WedgeColorPreset
    {
        public float value;
        public string uniqueName = string.Empty;
        public Color textColor = Color.white;
        public Color effectColor = Color.white;
        public Color wedgeColor = Color.white;
        public Color frameColor = Color.white;
    }
    
    /// <summary>
    /// The values are overwritten by InitializeWedgeColorPresets, largest first, so the array needs
    /// at least as many entries as there are distinct wedge values.
    /// </summary>
    public WedgeColorPreset[] wedgeColorPresetList;
    private List<WheelWedgeData> wedgeDataList = new List<WheelWedgeData>();
    public UIRadialGrid radialGrid;
    public GameObject wedgeObject;
    public GameObject wedgeHighlight;
    public int extraRotations = 2;
    public float startForce = -36f;
    public float stage1Duration = 3f;
    public GoEaseType spinStage1Type;
    public GoEaseType spinStage2Type = GoEaseType.Linear;
    public float stage2Duration = 10f;
    public GoEaseType spinStage3Type = GoEaseType.BackEaseOut;
    public float stopForce = 36f;
    public float stage3Duration = 3f;
    private GoTweenChain tweenChain;
    public AudioClip wheelSpinSound;
    public AudioClip wheelStopSound;
	public AudioClip wheelWinSound;
    private AudioSource wheelAudioSource;
    private decimal[] wedgeValues;
    public bool isSpinning;
    private int lastIndex;
    /// <summary>
    /// Empty delegates let the stage callbacks fire with no listeners attached.
    /// </summary>
    public Action onStartWindup = delegate { };
    public Action onWindupComplete = delegate { };
    public Action onSpinComplete = delegate { };
    public Action onPunchComplete = delegate { };

    public void Initialize(decimal[] wedgeData, string textFormat)
    {
        wedgeValues = wedgeData;
        InitializeWedgeColorPresets(wedgeData);
        // One wedge child is created per value, then Reposition spreads them around the grid.
        for (int i = 0; i < wedgeData.Length; i++)
        {
            WheelWedgeData wedge = NGUITools.AddChild(radialGrid.gameObject, wedgeObject).GetComponent<WheelWedgeData>();
            wedgeDataList.Add(wedge);
        }
        radialGrid.Reposition();

        // The returned index is the last wedge holding the largest value; the wheel starts turned
        // to it, and getLastWedgeValue returns it until the first spin.
        int index = UpdateWheelWedges(wedgeData, textFormat);
        lastIndex = index;
        radialGrid.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, wedgeDataList[index].angle));
    }
    
    public void UpdateData(decimal[] wedgeData, string textFormat)
    {
        // Wedges are not recreated here, so an array of a different length is ignored.
        if (wedgeData.Length != wedgeDataList.Count)
        {            
            return;
        }
        UpdateWheelWedges(wedgeData, textFormat);
    }

    public void Spin(int index)
    {
        lastIndex = index;
        this.isSpinning = true;
        this.wedgeHighlight.SetActive(false);
        this.tweenChain = new GoTweenChain();

        GoTweenConfig spin = new GoTweenConfig()
        .localEulerAngles(new Vector3(0, 0, startForce), true)
        .setEaseType(spinStage1Type)
        .onComplete(chargeComplete => OnChargeComplete());

        // With extraRotations 2 and a wedge angle of 45, this stage ends at 765 degrees.
        GoTweenConfig spin2 = new GoTweenConfig()
        .localEulerAngles(new Vector3(0, 0, (360 * extraRotations) + wedgeDataList[index].angle), false)
        .setEaseType(spinStage2Type)
        .onComplete(spinComplete => OnSpinComplete());

        // Stage durations default to 3, 10 and 3 seconds; the wheel is still moving when
        // onSpinComplete fires, since this punch stage follows.
        GoTweenConfig punch = new GoTweenConfig()
        .localEulerAngles(new Vector3(0, 0, stopForce), true)
        .setEaseType(spinStage3Type)
        .onComplete(punchComplete => OnPunchComplete(wedgeDataList[index].angle));

        GoTween tween1 = new GoTween(radialGrid.gameObject.transform, stage1Duration, spin);
        GoTween tween2 = new GoTween(radialGrid.gameObject.transform, stage2Duration, spin2);
        GoTween tween3 = new GoTween(radialGrid.gameObject.transform, stage3Duration, punch);

        // The chain plays the three tweens in order and is dropped once it completes.
        this.tweenChain.append(tween1).append(tween2).append(tween3).autoRemoveOnComplete = true;
        this.tweenChain.play();
        this.onStartWindup();
        // The returned source is kept so StopWheelSound can stop the spin sound at the end of
        // stage two.
        wheelAudioSource = SoundManager.PlaySFX(wheelSpinSound, true);
    }

    private void OnChargeComplete()
    {
        this.onWindupComplete();
    }

    private void OnSpinComplete()
    {
        this.StopWheelSound();
        this.onSpinComplete();
    }

    private void OnPunchComplete(float angle)
    {
        this.wedgeHighlight.SetActive(true);
        this.isSpinning = false;
        // Snapping to the wedge's angle puts the wheel exactly on the target after the punch's
        // overshoot.
        radialGrid.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
        this.onPunchComplete();
    }

    private void StopWheelSound()
    {
        if (wheelAudioSource)
        {
            SoundManager.StopSFXObject(wheelAudioSource);
        }
        
        SoundManager.PlaySFX(wheelStopSound);
        SoundManager.PlaySFX(wheelWinSound, false, 0.30f);

    }
    
    /// <summary>
    /// Styles every wedge from its matching preset and records the angle that brings it into view;
    /// returns the last index matched to preset 0.
    /// </summary>
    private int UpdateWheelWedges(decimal[] wedgeData, string textFormat)
    {
        int index = 0;
        for (int i = 0; i < wedgeData.Length; i++)
        {
            int colorPresetIndex = GetColorPresetIndexFromValue(wedgeData[i]);
            if (colorPresetIndex == 0) { index = i; }
            // Example: a child rotated 135 degrees gives -45, which the wrap below turns into 315;
            // results between -1 and 0 are left as they are.
            float angle = 90f - wedgeDataList[i].gameObject.transform.localRotation.eulerAngles.z;
            if (angle <= -1f)
            {
                angle += 360f;
            }

            wedgeDataList[i].SetWedge(
                wedgeColorPresetList[colorPresetIndex].value,
                wedgeColorPresetList[colorPresetIndex].uniqueName,
                wedgeColorPresetList[colorPresetIndex].textColor,
                wedgeColorPresetList[colorPresetIndex].effectColor,
                wedgeColorPresetList[colorPresetIndex].wedgeColor,
                wedgeColorPresetList[colorPresetIndex].frameColor,
                angle,
                wedgeDataList[i].gameObject.transform.localRotation.eulerAngles.z,
                textFormat
            );
        }
        return index;
    }
    
    public int GetColorPresetIndexFromValue(decimal val)
    {
        // The float comes from the decimal's string form, the same conversion that filled the
        // presets, so exact equality matches values that were written there.
        float value = float.Parse(val.ToString());
        for (int i = 0; i < this.wedgeColorPresetList.Length; i++)
        {
            if (value == this.wedgeColorPresetList[i].value)
            {
                return i;
            }
        }
        return -1;
    }

	private void InitializeWedgeColorPresets (decimal[] wedgeData)
	{
		// Sorts descending and removes adjacent duplicates, so {1, 2, 2, 5} becomes {5, 2, 1} and
		// presets 0, 1, 2 receive 5, 2, 1.
		List<decimal> sortedList = new List<decimal>(wedgeData);
		sortedList.Sort(delegate (decimal x, decimal y)
						{
		             		return y.CompareTo(x);
		             	});
					
		int i=0;
		while (i < sortedList.Count)
		{
			if (i+1 > sortedList.Count-1)
			{
				break;
			}
			
			if (sortedList[i] == sortedList[i+1])
			{
				sortedList.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}
			
		for (int x = 0; x < sortedList.Count; x++)
		{
			wedgeColorPresetList[x].value = float.Parse(sortedList[x].ToString());
		}
	}

    /// <summary>
    /// Returns the value at the last spun index, or at the starting wedge before any spin.
    /// </summary>
    public decimal getLastWedgeValue()
    {
        return wedgeValues[lastIndex];
    }


}
