/*
 * Base classes of the method and its parts. mPartRW reads and writes a record and, through
 * ReadPart/WritePart, keeps each part in a length-prefixed block, so a part that fails to read
 * leaves the stream at the start of the next one. mPart adds the owning method, the Adopt flag
 * and the audit list of differences that each part builds with init_chg and change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Common.UserMgr;

namespace Common.MethodUC
{
    public class mPartRW
    {
        public virtual void Read(BinaryReader br)
        {
        }

        public virtual void Write(BinaryWriter bw)
        {
        }

        /// <summary>
        /// Reads the block that WritePart wrote; the stream moves past the whole block even when
        /// Read fails on it.
        /// </summary>
        public void ReadPart(BinaryReader br)
        {
            byte[] block = br.ReadBytes(br.ReadInt32());
            using (BinaryReader part = new BinaryReader(new MemoryStream(block)))
                Read(part);
        }

        /// <summary>
        /// Writes the record as a block: its length, then its bytes.
        /// </summary>
        public void WritePart(BinaryWriter bw)
        {
            MemoryStream ms = new MemoryStream();
            using (BinaryWriter part = new BinaryWriter(ms))
            {
                Write(part);
                part.Flush();
                bw.Write((int)ms.Length);
                bw.Write(ms.ToArray());
            }
        }
    }

    public class mPart : mPartRW
    {
        public Common.Data.Method method;
        /// <summary>
        /// Set when the page's values were adopted into the part and not yet saved.
        /// </summary>
        public bool AdoptChanged = false;

        private List<AuditItem> chgs;
        private string chgPrefix;

        public virtual List<AuditItem> Changes(mPart part)
        {
            return new List<AuditItem>();
        }

        public virtual void From(mPart part)
        {
        }

        public virtual bool Identical(mPart part)
        {
            return part != null && part.GetType() == GetType();
        }

        /// <summary>
        /// The list that the following change calls add to, and the text put before each item.
        /// </summary>
        protected void init_chg(List<AuditItem> list, string prefix)
        {
            chgs = list;
            chgPrefix = prefix;
        }

        /// <summary>
        /// Adds an audit item when the old and new values differ, shown as text by handler (or
        /// by ToString).
        /// </summary>
        protected void change(string item, object oldv, object newv, ValueHandler handler)
        {
            string o = oldv == null ? "" : handler != null ? handler(oldv) : oldv.ToString();
            string n = newv == null ? "" : handler != null ? handler(newv) : newv.ToString();
            if (Equals(oldv, newv) || o == n) return;
            AuditItem ai = new AuditItem();
            ai.item = chgPrefix + item;
            ai.oldv = o;
            ai.newv = n;
            chgs.Add(ai);
        }

        protected void change(string item, object oldv, object newv)
        {
            change(item, oldv, newv, null);
        }

        protected string BoolValue(object value)
        {
            return (bool)value ? "√" : "×";
        }

        protected string RespStyleValue(object value)
        {
            return CompoundsUC.RetRespStyle((U2000.calibrate.RespStyle)value);
        }

        protected static string FontStr(Font font)
        {
            return font == null ? "" : font.Name + ", " + font.SizeInPoints + ", " + font.Style;
        }

        /// <summary>
        /// A colour as "#RRGGBB" ("#AARRGGBB" when not opaque), so a named colour and the same
        /// colour read back from its ARGB value give the same text.
        /// </summary>
        protected static string ColorStr(Color color)
        {
            int argb = color.ToArgb();
            return (argb >> 24 & 0xff) == 0xff ? "#" + (argb & 0xffffff).ToString("X6") : "#" + argb.ToString("X8");
        }

        /// <summary>Fonts are the same when FontStr shows them alike.</summary>
        internal static bool SameFont(Font a, Font b)
        {
            return FontStr(a) == FontStr(b);
        }

        /// <summary>A font as its name, size in points and style; ReadFont takes it back.</summary>
        internal static void WriteFont(BinaryWriter bw, Font font)
        {
            bw.Write(font.Name);
            bw.Write(font.SizeInPoints);
            bw.Write((int)font.Style);
        }

        internal static Font ReadFont(BinaryReader br)
        {
            return new Font(br.ReadString(), br.ReadSingle(), (FontStyle)br.ReadInt32(), GraphicsUnit.Point);
        }
    }
}
