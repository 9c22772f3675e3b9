/*
 * Emits one particle from the assigned system a set delay after enabling, and clears it on
 * disable.
 */
using UnityEngine;

public class FiveOfAKind : MonoBehaviour
{
	public float delay = 0.45f;
	public ParticleSystem blast;
	
	void OnEnable(){
		Invoke("Blast", this.delay);
	}
	
	void OnDisable()
	{
		this.blast.Clear();
	}
	
    private void Blast() {
        this.blast.Emit(1);
    }
}
