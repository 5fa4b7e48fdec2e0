/*
 * Core helpers shared by the whole program: message boxes, small array and byte helpers, the
 * record separators of the instrument texts, reading and writing binary files through delegates,
 * the branding texts, and the licence key checks (asked of the key device, see KeyDevice).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace U2000
{
    public delegate void ReadB(BinaryReader br);
    public delegate void WriteB(BinaryWriter bw);

    public class gbl
    {
        /// <summary>
        /// Separators of the records that ICtrls.Content writes; each record ends in "|&amp;+".
        /// </summary>
        public static string[] ssp = new string[] { "|&+" };

        #region 品牌
        public static string SoftName = "U2000";
        public static string TitleOn = "U2000";
        public static string TitleOff = "U2000";
        public static string Company = "";
        public static string AboutVersion = "";
        public static string AboutCopyright = "";
        public static string AboutTelephone = "";
        public static string AboutWebsite = "";

        /// <summary>TitleOn while a key is present, otherwise TitleOff.</summary>
        public static string CurTitle { get { return HasDog ? TitleOn : TitleOff; } }
        /// <summary>Product code held by the key; null without a key.</summary>
        public static string SoftCode { get { return HasDog ? KeyDevice.SoftCode : null; } }
        #endregion

        #region 加密狗
        /// <summary>
        /// Last result of CHECK; cleared to force a new look at the key after a device change.
        /// </summary>
        public static bool chk = false;

        public static bool HasDog { get { return KeyDevice.Present; } }

        /// <summary>
        /// Asks the key to confirm the given names; the result is kept in chk.
        /// </summary>
        public static bool CHECK(params string[] names)
        {
            chk = HasDog && KeyDevice.Check(names);
            return chk;
        }

        public static bool General { get { return HasDog && KeyDevice.General; } }

        public static bool ETWriteFreq60(float freq60)
        {
            return HasDog && KeyDevice.WriteFreq60(freq60);
        }

        public static string ETRetMake(string md5)
        {
            return HasDog ? KeyDevice.RetMake(md5) : null;
        }
        #endregion

        #region 消息框
        public static void MsgE(string title, string text)
        {
            MessageBox.Show(text, title ?? SoftName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public static void MsgI(string title, string text)
        {
            MessageBox.Show(text, title ?? SoftName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region 数组
        public static void Confine(ref int v, int min, int max)
        {
            if (v < min) v = min;
            if (v > max) v = max;
        }
        public static void Append<T>(ref T[] a, T item)
        {
            Array.Resize(ref a, a.Length + 1);
            a[a.Length - 1] = item;
        }
        public static void RemoveAt<T>(ref T[] a, int i)
        {
            T[] b = new T[a.Length - 1];
            Array.Copy(a, 0, b, 0, i);
            Array.Copy(a, i + 1, b, i, a.Length - i - 1);
            a = b;
        }
        public static float Max(float[] values)
        {
            float max = float.MinValue;
            foreach (float v in values) if (v > max) max = v;
            return max;
        }
        #endregion

        #region 字节
        public static byte[] Bytes(string s)
        {
            return Encoding.UTF8.GetBytes(s ?? "");
        }
        public static string Str(byte[] bs)
        {
            return Encoding.UTF8.GetString(bs);
        }
        public static void append(List<byte> bs, string s)
        {
            bs.AddRange(Bytes(s));
        }
        #endregion

        #region 文件
        /// <summary>
        /// Opens the file and hands a reader to read; false when the file can't be opened or read.
        /// A failure is shown with the given titles, if any.
        /// </summary>
        public static bool Load(ReadB read, string file, params string[] titles)
        {
            try
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs))
                    read(br);
                return true;
            }
            catch (Exception ex)
            {
                if (titles.Length > 0) MsgE(titles[0], ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Creates the file and hands a writer to write; false when it can't be written.
        /// </summary>
        public static bool Save(WriteB write, string file)
        {
            try
            {
                using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                using (BinaryWriter bw = new BinaryWriter(fs))
                    write(bw);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
