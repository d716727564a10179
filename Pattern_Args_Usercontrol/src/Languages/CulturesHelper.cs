using System.Collections.Generic;

namespace Pattern_Args_Usercontrol.Languages
{
    /// <summary>
    /// The slider's end labels in one culture.
    /// </summary>
    public class ArgsComboString
    {
        public string Minimum;
        public string Maximum;
    }

    public static class CulturesHelper
    {
        /// <summary>
        /// Keys are matched exactly with the default case-sensitive comparer, so "de-de" or a bare
        /// "de" finds nothing.
        /// </summary>
        private static readonly Dictionary<string, ArgsComboString> Texts = new Dictionary<string, ArgsComboString>
        {
            { "en-US", new ArgsComboString { Minimum = "Minimum", Maximum = "Maximum" } },
            { "zh-TW", new ArgsComboString { Minimum = "最小", Maximum = "最大" } },
            { "zh-CN", new ArgsComboString { Minimum = "最小", Maximum = "最大" } },
            { "ja-JP", new ArgsComboString { Minimum = "最小", Maximum = "最大" } },
            { "de-DE", new ArgsComboString { Minimum = "Minimum", Maximum = "Maximum" } },
            { "ko-KR", new ArgsComboString { Minimum = "최소", Maximum = "최대" } },
            { "fr-FR", new ArgsComboString { Minimum = "Minimum", Maximum = "Maximum" } },
            { "ru-RU", new ArgsComboString { Minimum = "Минимум", Maximum = "Максимум" } },
            { "es-ES", new ArgsComboString { Minimum = "Mínimo", Maximum = "Máximo" } },
        };

        /// <summary>
        /// The labels of a culture name such as "de-DE"; null for a culture not listed.
        /// </summary>
        public static void GetText(string LocaleName, out ArgsComboString argsComboString)
        {
            // On a miss the out value is null, so callers must check it. A null name throws
            // ArgumentNullException from the dictionary.
            Texts.TryGetValue(LocaleName, out argsComboString);
        }
    }
}
