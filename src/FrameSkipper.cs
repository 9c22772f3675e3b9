/*
 * Runs the overridable UpdateLogic, then the assignable updateLogic delegate, once every
 * framesToSkip frames.
 */
using UnityEngine;

public class FrameSkipper : MonoBehaviour
{
    int frameSkipper;
    protected int framesToSkip = 30;
    
    static System.Action mg;

    public System.Action updateLogic = () => { return; };
    
    void Update()
    {
        // The counter starts at 0, so logic runs on the first frame, then every 30th by default; a
        // framesToSkip of zero throws on the modulo.
        if (frameSkipper % framesToSkip == 0)
        {
            UpdateLogic();
            updateLogic();
            frameSkipper = 0;
        }
        frameSkipper++;
    }
    
    protected virtual void UpdateLogic()
    {
        
    }
}
