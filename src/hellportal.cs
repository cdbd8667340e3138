/*
 * When an object named Player enters, this shows Loading on the HUD if one is assigned, then loads
 * Scene3.
 */
using UnityEngine;
using TMPro;

public class hellportal : MonoBehaviour {

	public TextMeshProUGUI checkpointhud;
	void OnTriggerEnter (Collider other) {
		
		if (other.gameObject.name == "Player") {
			if (checkpointhud != null) {
				checkpointhud.text = "Loading";
			}
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Scene3");
		}
	}
}
