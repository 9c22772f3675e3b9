/*
 * Rotates each child of this transform about one chosen axis, successive children spaced by
 * degrees, and can also spread their positions along positionOffset. It runs on Start, whenever
 * Reposition is called, and in the editor whenever repositionNow is ticked.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRadialGrid : MonoBehaviour {
    
    public bool perfectCircle;
    public float degrees = 25f; 
    
    public AXIS axis = AXIS.Z;
    public enum AXIS{X,Y,Z};
	
    [Tooltip ("Spaces out the positions, useful for creating cascaded/overlapping looking rotations or a helix shape depending on the axis")]
    public bool usePositionOffset;	
    [Tooltip ("Spaces out the positions, useful for creating cascaded/overlapping looking rotations or a helix shape depending on the axis")]
    public Vector3 positionOffset = new Vector3(0f, 0f, 0f);
    
    public bool repositionNow = false;
    public bool includeInactive = true;
	
	void Start ()
	{
	    Reposition ();	
	}
	
	void Update ()
	{
		if (repositionNow)
		{
			// Cleared first so a tick triggers a single reposition.
			repositionNow = false;
			Reposition ();
		}
	}
    
	public void Reposition ()
    {
        CalculateAndRotate();
    }
    
    void CalculateAndRotate() {

        int numChildren = this.transform.childCount;    
        
        if (perfectCircle)
		{
            // perfectCircle replaces degrees with an even split, for example 8 children give 45.
            degrees = 360f / (includeInactive?numChildren:GetActiveChildren(this.transform));
		}
        // The first child gets one step, not zero, so with 8 children they sit at 45, 90 and so on
        // up to 360.
        float rotationalDegree = degrees;        
                  
        Transform t;        
        for (int i = 0; i < numChildren; i++)
		{   
            t = this.transform.GetChild(i);
            if(!includeInactive && !t.gameObject.activeSelf)
            {
                continue;
            }
            // Skipped inactive children do not advance the angle.
            RotationOnAxis(t, rotationalDegree);
            rotationalDegree+=degrees;           
            if(usePositionOffset)
            {
                // Positions are centred on the full child count, and i also counts skipped
                // children; 4 children with an offset of (10,0,0) sit at -20, -10, 0 and 10 along
                // x from this transform.
                Vector3 offsetCenter = positionOffset*this.transform.childCount/2f;
                t.position = this.transform.position + positionOffset*i - offsetCenter;
            }
        }
    }
    
    int GetActiveChildren(Transform target) {
       int count = 0;
       for(int i = 0; i < target.childCount; i++) {
        if(target.GetChild(i).gameObject.activeSelf)
        {
            count++;
        }
       }    
       return count;
    }
    
    void RotationOnAxis(Transform t, float rotationalDegree) {
        switch(axis) {
            case AXIS.X:
                t.localRotation = Quaternion.Euler(new Vector3(rotationalDegree,0,0));
                break;
            case AXIS.Y: 
                t.localRotation = Quaternion.Euler(new Vector3(0,rotationalDegree,0));                
                break;
            case AXIS.Z:
                t.localRotation = Quaternion.Euler(new Vector3(0,0,rotationalDegree));                
                break;
        }
    }
}
