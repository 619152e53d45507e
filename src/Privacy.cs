/*
 * Gates play on a stored consent flag. Awake skips ahead when verify_privacity is set and the
 * Privacy key exists. The accept and deny handlers write or remove that key before loading the
 * next scene or quitting, and the vr variants route to different scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Privacy : MonoBehaviour
{

        public bool verify_privacity = true;
        private void Awake()
        {
                if (verify_privacity)
                {

                        // Only the key's presence is checked; its stored value is never read.
                        if (PlayerPrefs.HasKey("Privacy"))
                        {
                                SceneManager.LoadScene("Admod_Scene");
                        }
                }

        }


        public void okprivacity() {

                PlayerPrefs.SetInt("Privacy", 1);
                PlayerPrefs.Save();
                SceneManager.LoadScene("Admod_Scene");

        }

        public void denyprivacity() {

                PlayerPrefs.DeleteKey("Privacy");
                PlayerPrefs.Save();
                Application.Quit();

		}

		public void openURlTerms() {
			Application.OpenURL("https://www.studio.example/pages/en/termsen.html");
		}

		public void openURlPrivacy() {
		Application.OpenURL("https://www.studio.example/pages/en/privacyen.html");

		}

		public void denyprovacyvr() {

				PlayerPrefs.DeleteKey("Privacy");
				PlayerPrefs.Save();
				SceneManager.LoadScene("Privacy");

		}

		public void okprivacyvr() {
			PlayerPrefs.SetInt("Privacy", 1);
			PlayerPrefs.Save();
			SceneManager.LoadScene("Menu");
		}

		public void goScenePrivacyVr(){
			SceneManager.LoadScene("PrivacyVR");

		}


}
