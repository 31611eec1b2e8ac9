using UnityEngine;

public class RandomColorParticles : MonoBehaviour {

    public ParticleSystem particles;           //particle system component

	/// <summary>
	/// Each instance gets one random opaque colour when it wakes.
	/// </summary>
	void Awake () {
        //assignin random rgb value of 255 for each to fit 16777216 combinations of color
        particles.startColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
	}
}
