/*
 * Keeps the first instance and its root across scene loads; any later instance's object is
 * destroyed.
 */
using UnityEngine;

public class MVRConsts : MonoBehaviour {
	public string MainMenuScene;

	public static MVRConsts Instance { get; private set; }

	void Awake () {
		if (null == Instance) {
			Instance = this;
			DontDestroyOnLoad(transform.root.gameObject);
		} else {
			Destroy(gameObject);
		}
	}
}
