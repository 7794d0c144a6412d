using System.Collections.Generic;

namespace Bitdownloader.Helper
{
    /// <summary>
    /// Gives the current language's strings by key.
    /// </summary>
    public class LanguageManager
    {
        public static readonly LanguageManager Instance = new LanguageManager();

        private readonly LanguageStrings strings = new LanguageStrings();

        public LanguageStrings GetStrings()
        {
            return strings;
        }
    }

    /// <summary>
    /// A language's strings; a key that has no entry reads as the key itself.
    /// </summary>
    public class LanguageStrings : Dictionary<string, string>
    {
        public new string this[string key]
        {
            get { return TryGetValue(key, out string text) ? text : key; }
        }
    }
}
