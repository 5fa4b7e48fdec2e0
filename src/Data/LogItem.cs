/*
 * Saves one audit event as its own binary file and loads it back with an integrity check. Write()
 * picks a folder from the startup path, the audit directory, the current year-month and the day,
 * and names the file after the current time. It writes the fields in the order listed in the class
 * summary and ends with an MD5 string over the other fields. Read(file) reads that order back and
 * sets good to whether the stored string matches a fresh calculation. CompareTo orders items
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using U2000;

namespace Common.Data
{
    /// <summary>
    /// 审核事件文件的格式:
    /// 0-time.ToBinary()-Int64
    /// 1-style.ToString()-string
    /// 2-user-string
    /// 3-operate-string
    /// 4-note1(为了兼容以前的审核文件)-string
    /// 5-note2 - string
    /// 6-tag.Length-int
    /// 7-tag-bytes
    /// 8-make-string
    /// </summary>
    public class LogItem : IComparable
    {
        /// <summary>审核项目本身是否有效</summary>
        public bool good = true;

        #region 存储

        /// <summary>事件的发生时间</summary>
        public DateTime time = DateTime.Now;
        /// <summary>事件类型</summary>
        public LogItemStyle style = LogItemStyle.None;
        /// <summary>进行操作的用户名</summary>
        public string user = "*";

        /// <summary>操作事件的关键词</summary>
        public string operate = "";
        /// <summary>修改前的值</summary>
        public string note1 = "";
        /// <summary>修改后的值</summary>
        public string note2 = "";

        /// <summary>加密参数</summary>
        public byte[] tag = new byte[0];
        /// <summary>MD5加密串</summary>
        string make = "";

        #endregion

        #region 比较、无效、审核图标

        /// <summary>比较审核项目的前后关系</summary>
        public int CompareTo(object obj)
        {
            LogItem li = obj as LogItem;
            // The comparison runs from the argument to this item, so a later time sorts before an
            // earlier one when items are sorted.
            return li.time.CompareTo(this.time);
        }

        /// <summary>计算make的正确值</summary>
        string CalcuMake()
        {
            List<byte> bs = new List<byte>();
            // The hash covers the text form of every stored field, in file order, plus the raw tag
            // bytes; make itself is left out because it holds the result.
            gbl.append(bs, this.time.ToString());
            gbl.append(bs, this.style.ToString());
            gbl.append(bs, this.user);
            gbl.append(bs, this.operate);
            gbl.append(bs, this.note1);
            gbl.append(bs, this.note2);
            bs.AddRange(this.tag);
            return U2000.en_try.md5.Encrypt(bs.ToArray(), true);
        }

        /// <summary>审核项目的图标</summary>
        public Image LogStyle
        {
            get
            {
                // Only the five listed styles have an icon; None and every other style give null.
                switch (this.style)
                {
                    case LogItemStyle.Sample:
                        return Imgs.Log.Sample;
                    case LogItemStyle.RptPrint:
                        return Imgs.Log.Report0;
                    case LogItemStyle.InsConfig:
                        return Imgs.Log.Hard;
                    case LogItemStyle.InsConfig1:
                        return Imgs.Log.Instru1;
                    case LogItemStyle.InsConfig2:
                        return Imgs.Log.Instru2;
                    default:
                        return null;
                }
            }
        }

        #endregion

        #region 存储

        /// <summary>从指定位置、按照一定规则读取事件</summary>
        void Read(BinaryReader br)
        {
            this.time = DateTime.FromBinary(br.ReadInt64());
            // The style is stored by name; a name not found among the enum names falls back to
            // None.
            int i=Array.IndexOf(Enum.GetNames(typeof(LogItemStyle)), br.ReadString());
            this.style = i >= 0 ? (LogItemStyle)i : LogItemStyle.None;
            this.user = br.ReadString();
            this.operate = br.ReadString();
            this.note1 = br.ReadString();
            this.note2 = br.ReadString();
            // The tag is read as an Int32 byte count followed by that many bytes, mirroring Write.
            this.tag = br.ReadBytes(br.ReadInt32());
            this.make = br.ReadString();
            // Any change to a hashed field after writing makes the recomputed hash differ, so good
            // turns false.
            this.good = this.make == CalcuMake();
        }
        /// <summary>按照一定规则向指定的位置写入事件</summary>
        void Write(BinaryWriter bw)
        {
            bw.Write(this.time.ToBinary());
            bw.Write(this.style.ToString());
            bw.Write(this.user);
            bw.Write(this.operate);
            bw.Write(this.note1);
            bw.Write(this.note2);
            bw.Write(this.tag.Length);
            bw.Write(this.tag);
            // make is recomputed right before it is written, so the stored hash matches the fields
            // written just above it.
            this.make = CalcuMake();
            bw.Write(this.make);
        }

        /// <summary>读取指定的文件</summary>
        public static LogItem Read(string file)
        {
            FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            try
            {
                LogItem li = new LogItem();
                li.Read(br);
                return li;
            }
            finally
            {
                // The finally block closes both streams even when reading throws; the exception
                // itself still reaches the caller.
                if (br != null) br.Close();
                if (fs != null) fs.Close();
            }
        }
        /// <summary>存储为指定的文件</summary>
        public void Write()
        {
            string dir = Application.StartupPath + Gbl.AuditDir;
            DateTime dt = DateTime.Now;
            // The month is formatted with a leading dash and two digits and the day with two
            // digits, so month 3 and day 7 give the subfolder "<year>-03\07".
            string s = dt.Year.ToString() + dt.Month.ToString("-00") + "\\" + dt.Day.ToString("00");
            dir += s + "\\"; if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            string file = dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00");
            // Later events of the same second take "-2", "-3" and so on, so none overwrites another.
            for (int n = 2; File.Exists(dir + file); n++)
                file = dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00") + "-" + n;

            FileStream fs = new FileStream(dir + file, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            try
            {
                // An exception during serialization is caught and not passed on; the streams are
                // still closed in finally.
                Write(bw);
            }
            catch
            {
            }
            finally
            {
                if (bw != null) bw.Close();
                if (fs != null) fs.Close();
            }
        }

        #endregion
    }
}
