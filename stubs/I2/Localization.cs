// Replacement for the I2 Localization plug-in: the terms and their translations are read from
// src/Resources/I2Languages.csv (Term, then one column a language). A Localize writes its term's
// translation in the current language into its Text, after its callback has had MainTranslation.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string LanguageKey = "I2 Language";
        private static List<string> languages;
        private static Dictionary<string, string[]> terms;

        /// <summary>
        /// The language last set, else the device's where the file has it, else English.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                string chosen = PlayerPrefs.GetString(LanguageKey, "");
                if (languages.Contains(chosen))
                {
                    return chosen;
                }
                string device = Application.systemLanguage.ToString();
                return languages.Contains(device) ? device : "English";
            }
            set
            {
                PlayerPrefs.SetString(LanguageKey, value);
                foreach (GameObject root in Engine.Roots())
                {
                    foreach (Localize localize in root.GetComponentsInChildren<Localize>())
                    {
                        localize.OnLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// Only an exact language name matches and the three flags are ignored, unlike I2, where
        /// allowDiscartingRegion also accepts a language that differs only by region.
        /// </summary>
        public static bool HasLanguage(string language, bool allowDiscartingRegion = true, bool initialize = true, bool skipDisabled = true)
        {
            Load();
            return languages.Contains(language);
        }

        /// <summary>
        /// The term's translation in the current language; English where that one is empty, null
        /// for a term the file doesn't have.
        /// </summary>
        public static string GetTranslation(string term)
        {
            Load();
            string[] row;
            if (term == null || !terms.TryGetValue(term, out row))
            {
                return null;
            }
            int column = languages.IndexOf(CurrentLanguage);
            return string.IsNullOrEmpty(row[column]) ? row[0] : row[column];
        }

        private static void Load()
        {
            if (terms != null)
            {
                return;
            }
            terms = new Dictionary<string, string[]>();
            using (Stream stream = typeof(LocalizationManager).Assembly.GetManifestResourceStream("I2Languages.csv"))
            using (StreamReader reader = new StreamReader(stream))
            {
                List<string> header = Fields(reader.ReadLine());
                languages = header.GetRange(1, header.Count - 1);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    List<string> fields = Fields(line);
                    if (fields.Count < 2)
                    {
                        continue;
                    }
                    string[] row = new string[languages.Count];
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = i + 1 < fields.Count ? fields[i + 1].Replace("\\n", "\n") : "";
                    }
                    terms[fields[0]] = row;
                }
            }
        }

        private static List<string> Fields(string line)
        {
            List<string> fields = new List<string>();
            string field = "";
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field += '"';
                    i++;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(field);
                    field = "";
                }
                else
                {
                    field += c;
                }
            }
            fields.Add(field);
            return fields;
        }
    }

    /// <summary>
    /// A method the scene wires to a Localize, run with MainTranslation set.
    /// </summary>
    [System.Serializable]
    public class EventCallback
    {
        public MonoBehaviour Target;
        public string MethodName;

        public void Execute()
        {
            if (Target != null && !string.IsNullOrEmpty(MethodName))
            {
                Target.GetType().GetMethod(MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Target, null);
            }
        }
    }

    public class Localize : MonoBehaviour
    {
        public static string MainTranslation;
        public string Term;
        public EventCallback LocalizeCallBack = new EventCallback();

        void OnEnable()
        {
            OnLocalize();
        }

        public void SetTerm(string primary)
        {
            Term = primary;
            OnLocalize();
        }

        public void OnLocalize()
        {
            string translation = LocalizationManager.GetTranslation(Term);
            if (translation == null)
            {
                return;
            }
            MainTranslation = translation;
            LocalizeCallBack.Execute();
            // Only a UI Text receives the translation here, whereas I2 also drives other targets
            // such as TextMesh Pro texts and sprites.
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = MainTranslation;
            }
        }
    }
}
