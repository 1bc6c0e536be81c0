/*
 * Endless side scroll built from two background layers. Start stores the inspector speed and sets
 * it to zero. StartScroll eases it up over 2 seconds, and StartScrollBack starts at -1.5 times the
 * stored speed and eases to 0. EndScroll places endPart after layers[1]; scrolling continues until
 * endPart reaches x 0.5, then OnEndReached fires and scrolling stops. The start part is hidden
 * once past x -19.2.
 */
using UnityEngine;
using DG.Tweening;

public class ScrollingBackgroundSpecialEdition : MonoBehaviour {
	[Header("References")]
	public GameObject startPart;
	public Transform[] layers;
	public GameObject endPart;
	[Header("Settings")]
	public float backgroundSize;
	public float speed;

	bool endScroll;
	bool startScroll;
	public delegate void EndReachedHandler();
	public event EndReachedHandler OnEndReached;

	float defaultSpeed;
	bool isStartPart = true;

	// Use this for initialization
	void Start () {
		defaultSpeed = speed;
		speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (startScroll) {
			if (!endScroll || endPart.transform.position.x > 0.5f) {
				transform.Translate (Vector3.left * speed * Time.deltaTime);
				// layers[0] is kept as the left layer. Example: with backgroundSize 10, a layer
				// passing -10 jumps 20 right to about 10, past the other layer, and Swap restores
				// the order. ScrollLeft mirrors this when moving backwards.
				if (layers [0].position.x < -backgroundSize) {
					ScrollRight ();
				} else if (layers [1].position.x > backgroundSize) {
					ScrollLeft ();
				}
			} else {
				OnEndReached.Invoke ();
				startScroll = false;
			}
			if (isStartPart) {
				if (startPart.transform.position.x <= -19.2f) {
					startPart.SetActive (false);
					isStartPart = false;
				}
			}
		}
	}

	void ScrollRight() {
		Vector2 offset = new Vector2 (backgroundSize * 2, 0);
		layers[0].position = (Vector2)layers[0].position + offset;
		Swap ();
	}

	void ScrollLeft() {
		Vector2 offset = new Vector2 (backgroundSize * 2, 0);
		layers[1].position = (Vector2)layers[1].position - offset;
		Swap ();
	}

	void Swap() {
		Transform buff = layers [1];
		layers [1] = layers [0];
		layers [0] = buff;
	}

	public void StartScroll() {
		startScroll = true;
		DOVirtual.Float(speed, defaultSpeed, 2f, SetScrollSpeed);
	}

	public void StartScrollBack() {
		startScroll = true;
		speed = -defaultSpeed * 1.5f;
		DOVirtual.Float(speed, 0f, 2f, SetScrollSpeed);
	}

	void SetScrollSpeed(float value) {
		speed = value;
	}

	public void EndScroll() {
		endScroll = true;
		endPart.SetActive (true);
		endPart.transform.parent = transform;
		endPart.transform.position = layers [1].position + new Vector3 (backgroundSize, 0);
	}
}
