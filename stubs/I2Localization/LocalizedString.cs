// Stand-in for I2 Localization (I2.Loc): a LocalizedString holds a term name and converts to the
// term's text in the current language (UnityEngine.Application.systemLanguage), falling back to
// English, then to the term name. The terms come from Resources/I2Languages.csv next to the
// binaries (lines "Key;English;Italian"), read once when first needed.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public LocalizedString(string term) { mTerm = term; }

        public static implicit operator string(LocalizedString s) { return s.ToString(); }
        public static implicit operator LocalizedString(string term) { return new LocalizedString(term); }

        public override string ToString() { return LocalizationManager.GetTranslation(mTerm); }
    }

    public static class LocalizationManager
    {
        static Dictionary<string, string[]> terms = null;
        static string[] languages = null;

        public static string GetTranslation(string term)
        {
            if (string.IsNullOrEmpty(term)) return "";
            if (terms == null) Load();
            string[] row;
            if (!terms.TryGetValue(term, out row)) return term;
            int col = Array.IndexOf(languages, UnityEngine.Application.systemLanguage.ToString());
            if (col > 0 && col < row.Length && row[col] != "") return row[col];
            col = Array.IndexOf(languages, "English");
            return col > 0 && col < row.Length && row[col] != "" ? row[col] : term;
        }

        static void Load()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
            languages = lines[0].Trim().Split(';');
            terms = new Dictionary<string, string[]>();
            for (int i = 1; i < lines.Length; i++) {
                if (lines[i].Trim() == "") continue;
                string[] row = lines[i].TrimEnd('\r').Split(';');
                terms[row[0]] = row;
            }
        }
    }
}
