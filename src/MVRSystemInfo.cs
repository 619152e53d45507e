using UnityEngine;

public static class MVRSystemInfo {
	public static string GetIdiomId() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Spanish: return "es";
		case SystemLanguage.French: return "fr";
		case SystemLanguage.German: return "de";
		case SystemLanguage.Italian: return "it";
		case SystemLanguage.Portuguese: return "pt";
		default: return "en";
		}
	}
}
