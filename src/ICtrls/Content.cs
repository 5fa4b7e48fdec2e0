/*
 * Builds text for a scatter chart or table as a chain of records, each made of '|'-separated
 * fields and ended by "|&+". Content appends single records or a whole CusTable. A CusTable writes
 * bracketed marker records for style, columns, alignments, each row and the end. CusTable also
 * keeps float rows as IcRow objects, which sort by time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Common.ICtrls
{
    /// <summary>
    /// 散点图或散点表的字符格式
    /// </summary>
    public class Content
    {
        public string LocalStr = "";
        /// <summary>
        /// Example: Append("A", "1", "2") adds "A|1|2|&amp;+". A '|' inside any field would split
        /// it, so such input throws before LocalStr is changed.
        /// </summary>
        public void Append(string item, params string[] values)
        {
            if (item.Contains("|")) throw new Exception("Char: |");
            string s = item;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].Contains("|")) throw new Exception("Char: |");
                s += "|" + values[i];
            }
            LocalStr += s + "|" + "&+";
        }
        public void Append(CusTable table)
        {
            LocalStr += table.ToString();
        }
    }

    /// <summary>
    /// 自定义表格
    /// </summary>
    public class CusTable
    {
        public const string style = "[lgTable.Style]";
        public const string column = "[lgTable.Column]";
        public const string align = "[lgTable.Align]";
        public const string row = "[lgTable.Row]";
        public const string end = "[lgTable.End]";
        protected List<string> rows = new List<string>();
        protected char[] ssp = new char[] { '|' };
        AuxStyle _style;
        public AuxStyle Style { get { return _style; } set { _style = value; } }
        string _columns;
        public string Columns { get { return _columns; } set { _columns = value; } }
        StringAlignment[] _aligns;
        public StringAlignment[] Aligns { get { return _aligns; } set { _aligns = value; } }
        protected IcRow[] crs = new IcRow[0];
        /// <summary>
        /// The number of fields comes from Columns. The time fills the first field, and the values
        /// fill the rest, padded with "" or cut off. Example: with Columns "T|A|B", AddRow("1.5",
        /// "x") stores "1.5|x|". Rows are ignored while Columns is null.
        /// </summary>
        public void AddRow(string time, params string[] values)
        {
            if (Columns == null) return;
            string[] c = Columns.Split(ssp);
            string s = time;
            for (int i = 1; i < c.Length; i++)
                s += "|" + (i - 1 < values.Length ? values[i - 1] : "");
            rows.Add(s);
        }
        /// <summary>
        /// Needs Columns set, at least two inputs and at least as many inputs as columns. The full
        /// inputs go into crs, but the text row keeps only as many values as there are columns.
        /// Example: with Columns "T|A" and inputs {0, 5, 7}, the IcRow holds time 0 and {5, 7}, and
        /// the row text is "0|5".
        /// </summary>
        public bool AddRow(params float[] inputs)
        {
            if (Columns == null || inputs.Length < 2) return false;
            string[] c = Columns.Split(ssp);
            if (inputs.Length < c.Length) return false;
            IcRow r = new IcRow(inputs);
            U2000.gbl.Append<IcRow>(ref crs, r);//增加一个时间点
            string[] s = new string[inputs.Length - 1];
            for (int i = 0; i < s.Length; i++) s[i] = inputs[i + 1].ToString();
            AddRow(inputs[0].ToString(), s);
            return true;
        }
        /// <summary>
        /// The align record is written only when Aligns is set. Its values are joined by '|' after
        /// the leading separator is removed.
        /// </summary>
        public override string ToString()
        {
            string s = style + Style + "|&+";
            s += column + Columns + "|&+";
            if (Aligns != null)
            {
                string ss = "";
                for (int i = 0; i < Aligns.Length; i++) ss += "|" + Aligns[i];
                ss = ss.Remove(0, 1);
                s += align + ss + "|&+";
            }
            for (int i = 0; i < rows.Count; i++) s += row + rows[i] + "|&+";
            s += end + "|&+";
            return s;
        }
    }

    public class IcRow : IComparable
    {
        public float time;
        public float[] abcd;
        /// <summary>
        /// The last value after the time, or NaN when there are none.
        /// </summary>
        public float flow { get { return abcd == null || abcd.Length == 0 ? float.NaN : abcd[abcd.Length - 1]; } }

        /// <summary>
        /// inputs[0] is the time and the remaining inputs fill abcd, so at least one input is
        /// needed.
        /// </summary>
        public IcRow(params float[] inputs)
        {
            int c = inputs.Length;
            time = inputs[0];
            abcd = new float[c - 1];
            for (int i = 1; i < c; i++) abcd[i - 1] = inputs[i];
        }
        /// <summary>
        /// Orders rows by time. Any object that is not an IcRow compares as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is IcRow)
            {
                return time.CompareTo((obj as IcRow).time);
            }
            return 0;
        }
    }
}
