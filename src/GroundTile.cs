/*
 * Destroys the tile once it is flagged teleported and the destructor transform lies below it,
 * spawning a particle effect tinted with the sprite color captured in Start.
 */
using UnityEngine;

public class GroundTile : MonoBehaviour {
	public float lifeTime;
	public Transform destructor;
	private Vector3 destructorPosition;
	public ParticleSystem Particles;
	[HideInInspector]
	public bool teleported;
	private ParticleSystem particle;
	private Color spriteColor;
	void Start() {
		spriteColor = this.GetComponent<SpriteRenderer>().color;
	}

	void Update() {

	}
	void FixedUpdate() {
		destructorPosition = destructor.position;
		// Both conditions are required, so an untouched tile survives even with the destructor
		// below it.
		if (destructorPosition.y < this.gameObject.transform.position.y && teleported)
			OnDestoy();
	}

	public void OnDestoy() {
		particle = Instantiate(Particles, transform.position, Quaternion.identity);
		// The sprite color is handed over before Destroy removes this object.
		particle.GetComponentInParent<ParticleSystemDestroy>().color = spriteColor;
		Destroy(this.gameObject);
	}
}
