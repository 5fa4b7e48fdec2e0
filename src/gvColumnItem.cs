/*
 * Holds one grid column's saved settings, keyed by column name, and binds them to a live column
 * through LinkColumn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    public class gvColumnItem
    {
        public DataGridViewColumn clm;
        public string header = "";
        public StringAlignment align = StringAlignment.Center;
        public string clm_name;
        public bool visible;
        public string format;
        public float width;

        /// <summary>
        /// Binds to the first grid holding a column named clm_name; if none has it, clm keeps its
        /// previous value, which is null after Read.
        /// </summary>
        public void LinkColumn(params DataGridView[] gvs)
        {
            for (int i = 0; i < gvs.Length; i++) if (gvs[i].Columns.Contains(clm_name))
                {
                    clm = gvs[i].Columns[clm_name];
                    return;
                }
        }
        /// <summary>
        /// Compares the settings but not the bound column; widths must be exactly equal.
        /// </summary>
        public bool Identical(gvColumnItem ci)
        {
            if (header != ci.header) return false;
            if (align != ci.align) return false;
            if (clm_name != ci.clm_name) return false;
            if (visible != ci.visible) return false;
            if (format != ci.format) return false;
            if (width != ci.width) return false;
            return true;
        }
        /// <summary>
        /// The copy shares the same bound column object.
        /// </summary>
        public gvColumnItem Clone()
        {
            gvColumnItem ci = new gvColumnItem();
            ci.From(this);
            return ci;
        }
        private void From(gvColumnItem ci)
        {
            clm = ci.clm;
            header = ci.header;
            align = ci.align;
            clm_name = ci.clm_name;
            visible = ci.visible;
            format = ci.format;
            width = ci.width;
        }
        /// <summary>
        /// Only name, visibility, format and width are stored, in this order; header and align keep
        /// their current values, which are the defaults on a new item.
        /// </summary>
        public void Read(System.IO.BinaryReader br)
        {
            clm = null;
            clm_name = br.ReadString();
            visible = br.ReadBoolean();
            format = br.ReadString();
            width = br.ReadSingle();
        }
        /// <summary>
        /// clm_name and format must not be null, because BinaryWriter rejects null strings.
        /// </summary>
        public void Write(System.IO.BinaryWriter bw)
        {
            bw.Write(clm_name);
            bw.Write(visible);
            bw.Write(format);
            bw.Write(width);
        }
    }
}
