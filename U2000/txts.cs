/*
 * Interface texts. Every group of texts derives from _txts, holds its texts as public string
 * fields and keeps them in a text file of its own name under the text folder dir; txts holds the
 * folder and the texts of this library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace U2000
{
    public class txts
    {
        /// <summary>
        /// Text folder under the start folder; begins and ends with a separator.
        /// </summary>
        public static string dir = @"\Txts\";

        public static txtU2000 U2000 = new txtU2000("U2000");
    }

    /// <summary>
    /// U2000-文本
    /// </summary>
    public class txtU2000 : _txts
    {
        public string NoConfirmFreq = "无法确定采样频率!";
        public string Noise = "噪音";
        public string Drift = "漂移";
        public string ParaFail = "参数错误";
        public string NotEnoughField = "数据不足";

        public txtU2000(string file) : base(file) { }
    }

    /// <summary>
    /// A group of texts kept in the file StartupPath + dir + file + ".txt", one "Field=text" line
    /// a field, with line breaks written as \n.
    /// </summary>
    public class _txts
    {
        private string file;

        public _txts(string file)
        {
            this.file = file;
        }

        private string FilePath
        {
            get { return Application.StartupPath + txts.dir + file + ".txt"; }
        }

        private IEnumerable<FieldInfo> Texts
        {
            get
            {
                foreach (FieldInfo fi in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (fi.FieldType == typeof(string)) yield return fi;
            }
        }

        /// <summary>
        /// Replaces each text that the file holds; a missing file or entry keeps the built-in text.
        /// </summary>
        public void LoadFile()
        {
            if (!File.Exists(FilePath)) return;
            Dictionary<string, string> lines = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                if (i > 0) lines[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
            }
            foreach (FieldInfo fi in Texts)
                if (lines.ContainsKey(fi.Name)) fi.SetValue(this, lines[fi.Name]);
        }

        /// <summary>
        /// Writes every text of the group to its file.
        /// </summary>
        public void SaveFile()
        {
            Directory.CreateDirectory(Application.StartupPath + txts.dir);
            List<string> lines = new List<string>();
            foreach (FieldInfo fi in Texts)
                lines.Add(fi.Name + "=" + ((string)fi.GetValue(this) ?? "").Replace("\n", "\\n"));
            File.WriteAllLines(FilePath, lines.ToArray());
        }
    }
}
