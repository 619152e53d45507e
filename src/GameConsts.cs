/*
 * Keeps one persistent instance holding scene names. Ads loads the ads scene when one is set and
 * passes the real destination through AdNetworkController.NextScene; otherwise it loads the
 * destination directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameConsts : MonoBehaviour
{
	public string GamePlayScene;
	public string AdsScene;
	public string MenuScene;

	public static GameConsts Instance { get; private set; }

	public static void Ads(string nextScene)
	{
		string sceneToLoad = string.Empty;

		if ( !string.IsNullOrEmpty( Instance.AdsScene ) )
		{
			AdNetworkController.NextScene = nextScene;
			sceneToLoad = Instance.AdsScene;
		}
		else
		{
			sceneToLoad = nextScene;
		}

		SceneManager.LoadScene( sceneToLoad );
	}

	/// <summary>
	/// The first instance persists with its root, and later duplicates destroy themselves.
	/// </summary>
	private void Awake()
	{
		if ( null == Instance )
		{
			Instance = this;
			DontDestroyOnLoad( transform.root.gameObject );
		}
		else
		{
			Destroy( gameObject );
		}
	}
}
