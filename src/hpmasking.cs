/*
 * Sets a UI mask's height from health, mapping 0 HP to 15 and 1000 HP to 176 linearly.
 */
using UnityEngine;

public class hpmasking : MonoBehaviour {
	public RectTransform mask;
	public float currentHp;
	private float pEmpty = 15.0f;
	private float pFull = 176.0f;
	private float maxHP = 1000.0f;

	void Start () {
		currentHp = maxHP;
	}
	public void setHP (float f) {
		Vector2 sizeDelta = mask.sizeDelta;
		// For example, 500 HP gives 15 + 161 × 0.5 = 95.5.
		sizeDelta.y = pEmpty + ((pFull - pEmpty) * (f / maxHP));
		mask.sizeDelta = sizeDelta;
	}
}
