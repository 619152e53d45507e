/*
 * Loads key and translation pairs from text resources once in Awake and serves them through the
 * static GetText. Base-language lines define the keys; current-language lines override them,
 * either as key##text or, without a separator, by matching the base line at the same position.
 * Before Awake finishes, and for any unknown key, GetText returns its input unchanged, with {n}
 * turned into a newline. GetImage finds localized textures, falling back from the current to the
 * default to the base language.
 */
using UnityEngine;

using System;
using System.IO;
using System.Collections.Generic;

public class MVRTranslations : MonoBehaviour {

    /// <summary>
    /// Comment marker and separator are the same, so a line beginning with ## is dropped as a
    /// comment rather than read as an empty key.
    /// </summary>
    const string _commentLine   = "##";
    const string _lineSplitter  = "##";

    /// <summary>
    /// Static so the static helpers can use the settings that Awake copies from the inspector
    /// fields.
    /// </summary>
    static string curLanguage   = "en";
    static string _baseLanguage;
    static string _defaultLanguage;


    public string baseLanguage      = "es";
    public string defaultLanguage   = "en";
    public string forceLanguage     = string.Empty;

    static Dictionary<string, string> _keyToTranslation = new Dictionary<string, string>();

    static bool translationsEnabled = false;

    public static string GetLanguage() { return curLanguage; }

    /// <summary>
    /// Reads from StreamingAssets and returns null instead of throwing when the file cannot be
    /// opened.
    /// </summary>
    static StreamReader openFile(string filename, string idiom) {
        string path = Path.Combine(Application.streamingAssetsPath, "MVR/MVRTranslations/" + filename + "." + idiom + ".txt");
        try {
            return new StreamReader(path);
        }
        catch (Exception) {}
        return null;
    }

    static TextAsset loadText(string filename, string idiom) {
        // '?' marks where the language suffix goes; e.g. texts? with es loads resource texts.es.
        string path = filename.Replace("?", "." + idiom);
        TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (null == textAsset) {
            Debug.LogFormat("File not found: {0}", path);
        }
        return textAsset;
    }

    static IList<string> loadLines(string filename, string idiom) {
        TextAsset tx = loadText(filename, idiom);
        IList<string> lines = new List<string>();
        if (null != tx) {
            // Only '\n' splits lines; empty lines and comment lines are skipped, so positions
            // count only the kept lines.
            String[] rxlines = tx.text.Split('\n');
            foreach (string line in rxlines) {
                if (!string.IsNullOrEmpty(line) && !line.StartsWith(_commentLine)) {
                    lines.Add(line);
                }
            }
        }
        return lines;
    }

    /// <summary>
    /// Game texts come before the mvr texts, so positional matching runs across both files in that
    /// order.
    /// </summary>
    IList<string> loadTexts(string idiom) {
        List<string> lines = new List<String>();
        lines.AddRange(loadLines("texts?", idiom));
        lines.AddRange(loadLines("mvrTexts?", idiom));
        return lines;
    }

    void Awake() {

        translationsEnabled = false;

        // A non-empty forceLanguage replaces the system language.
        curLanguage = string.IsNullOrEmpty(forceLanguage) ? MVRSystemInfo.GetIdiomId() : forceLanguage;
        Debug.Log("System language: " + curLanguage);

        _baseLanguage = baseLanguage;
        _defaultLanguage = defaultLanguage;

        IList<string> baseLines = loadTexts(baseLanguage);
        IList<string> curLines = loadTexts(curLanguage);

        // Rebuilt on each Awake, so a later instance replaces the whole table.
        _keyToTranslation = new Dictionary<string, string>();

        Dictionary<string, int> dict = new Dictionary<string, int>(); 
        List<string> baseWholes = new List<string>();
        List<string> curWholes = new List<string>();

        int i = 0;
        // A base line with a separator splits into key and text; without one the whole line serves
        // as both. E.g. TITLE##Título maps TITLE to Título, while Hola maps Hola to Hola.
        foreach (string line in baseLines) {
            baseWholes.Add(line);
            int split = line.IndexOf(_lineSplitter);
            string key = string.Empty;
            string translation = line;
            if (0 > split) {
                if (baseWholes.Count > i) {
                    key = baseWholes[i];
                }
            }
            else {
                key = line.Substring(0, split);
                translation = line.Substring(split + _lineSplitter.Length);
            }

            // A later duplicate overwrites the translation, while dict keeps the first position
            // and the duplicate is logged.
            _keyToTranslation[key] = translation;

            if (dict.ContainsKey(key)) {
                Debug.LogErrorFormat("Duplicate key: {0}", key);
            }
            else {
                dict[key] = i;
            }

            ++i;
        }

        i = 0;
        foreach (string line in curLines) {
            curWholes.Add(line);
            string key = string.Empty;
            string translation = line;
            int split = line.IndexOf(_lineSplitter);
            if (0 > split) {
                if (baseWholes.Count > i) {
                    // Positional matching keeps only the base line's key part, so base
                    // TITLE##Título with current Title gives TITLE mapped to Title.
                    key = baseWholes[i].Split(new[] { _lineSplitter }, StringSplitOptions.None)[0];
                }
            }
            else {
                key = line.Substring(0, split);
                translation = line.Substring(split + _lineSplitter.Length);
            }

			// Current lines beyond the end of the base list get no key and are ignored.
			if (!string.IsNullOrEmpty(key)) {
				_keyToTranslation.Remove(key);
		        _keyToTranslation[key] = translation;
			}

            ++i;
        }

        translationsEnabled = true;
    }

    public static string GetText(string text) {
        // Unknown text comes back as given, so literal strings can be passed in directly.
        string translation = translationsEnabled && _keyToTranslation.ContainsKey(text) ? _keyToTranslation[text] : text;
        return translation.Replace("{n}", "\n");
    }

    /// <summary>
    /// Treats the component's current text as the key and replaces it with its translation.
    /// </summary>
    public static void SetText(GameObject b) {
        TextMesh t = b.GetComponent<TextMesh>();
        t.text = GetText(t.text);
    }

    public static void SetTextGUI(GameObject b) {
        GUIText g = b.GetComponent<GUIText>();
        g.text = GetText(g.text);
    }

    public static void SetTextInChild(GameObject b, string child) {
        TextMesh t = b.transform.Find(child).GetComponent<TextMesh>();
        t.text = GetText(t.text);
    }

    public static void SetTextInChildGUI(GameObject b, string child) {
        GUIText g = b.transform.Find(child).GetComponent<GUIText>();
        g.text = GetText(g.text);
    }

    static Texture2D loadImage(string filename, string idiom) {        
        string path = filename.Replace("?", "." + idiom);
        return Resources.Load(path, typeof(Texture2D)) as Texture2D;
    }

    /// <summary>
    /// Tries the current, then the default, then the base language, and returns null when none has
    /// the image.
    /// </summary>
    public static Texture2D GetImage(string filename) {
        Texture2D image = loadImage(filename, curLanguage);
        if (image == null) {
            image = loadImage(filename, _defaultLanguage);
        }
        if (image == null) {
            image = loadImage(filename, _baseLanguage);
        }
        return image;
    }

}
