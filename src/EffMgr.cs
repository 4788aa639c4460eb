/*
 * Holds two win particle systems and plays both together when PlayWinPS is called.
 */
using UnityEngine;

public class EffMgr : MonoBehaviour {
    public ParticleSystem winPS1;
    public ParticleSystem winPS2;
	void Start () {
	
	}
    public void PlayWinPS()
    {
        winPS1.Play();
        winPS2.Play();
    }
}
