/*
 * Keeps a key-to-text table filled from a language XML and looks up text by key.
 */
using System.Collections.Generic;
using System.Xml;

namespace com.game.manager
{
    /// <summary>
    /// 语言文字：语言文件为 &lt;word key="..."&gt;文字&lt;/word&gt; 的列表
    /// </summary>
    public class LanguageManager
    {
        private static readonly Dictionary<string, string> words = new Dictionary<string, string>();

        public static void SetUp(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Clearing comes after LoadXml, so XML that fails to parse throws and leaves the old
            // table in place.
            words.Clear();
            foreach (XmlElement word in doc.GetElementsByTagName("word"))
            {
                // When a key appears twice, the later element's text wins.
                words[word.GetAttribute("key")] = word.InnerText;
            }
        }

        /// <summary>
        /// 没有这个key时返回key本身
        /// </summary>
        public static string GetWord(string key)
        {
            string word;
            return words.TryGetValue(key, out word) ? word : key;
        }
    }
}
