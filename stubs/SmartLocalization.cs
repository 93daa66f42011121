// Stand-in for the SmartLocalization library's LanguageManager, written from the game's calls: it loads a
// language's texts from a plain file (Languages/<code>.txt beside the program, one "Key=Text" a line, "\n"
// for a line break), raises OnChangeLanguage and answers GetTextValue.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

    public class LanguageManager
    {
        private static LanguageManager instance;
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

        /// <summary>Where the language files are read from.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Languages");

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public string LoadedLanguage { get; private set; }

        public void ChangeLanguage(string languageCode)
        {
            string file = Path.Combine(Folder, languageCode + ".txt");
            if (!File.Exists(file)) return;
            texts.Clear();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith("#")) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            }
            LoadedLanguage = languageCode;
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        public string GetTextValue(string key)
        {
            return key != null && texts.TryGetValue(key, out string value) ? value : null;
        }
    }
}
