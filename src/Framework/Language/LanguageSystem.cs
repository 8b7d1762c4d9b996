using LitJson;
using UnityEngine;

namespace Galletor.Hunter.Framework.Language
{
    /// <summary>
    /// The texts of every table, read from one language file.
    /// </summary>
    public class LanguageSystem
    {
        private readonly JsonData _tables = JsonMapper.ToObject(Resources.Load<TextAsset>("Language/zh_CN").text);

        public string getText(string table, string key)
        {
            return (string)_tables[table][key];
        }

        /// <summary>
        /// The text with {0}, {1}... replaced by the arguments.
        /// </summary>
        public string getReplaceTxt(string table, string key, params object[] args)
        {
            return string.Format(getText(table, key), args);
        }
    }
}
