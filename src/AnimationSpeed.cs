/*
 * Plays the object's default animation clip at a set speed and start point. When realTimeScale is
 * on, Update also steps the clip by unscaled time, so it keeps moving when the time scale changes.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationSpeed : MonoBehaviour {

	public float speed = 1.0f;
	public float offset = 0;
	public bool realTimeScale;
	
	private Animation anim;
	private string state;

	// Use this for initialization
	void Start () {
		
		anim = GetComponent<Animation>();
		state = anim.clip.name;
		anim[state].speed = speed;
		// offset is a fraction of the clip length: 0.5 on a 2 s clip starts at 1 s.
		anim[state].time = offset * anim[state].length;
	}

	void Update ()
	{
		if(!realTimeScale)
			return;
		
		// The component is enabled only long enough to sample the stepped time, then disabled so
		// that normal playback does not advance it as well.
		anim.enabled = true;
		anim[state].time += Time.unscaledDeltaTime * speed;
		anim.Sample();
		anim.enabled = false;
	}
}
