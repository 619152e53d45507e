/*
 * Maps the device language to a two-letter id: Spanish gives "es", every other language gives
 * "en".
 */
using UnityEngine;

public static class MVRSystemInfo {
	public static string GetIdiomId() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Spanish: return "es";
		default: return "en";
		}
	}
}
