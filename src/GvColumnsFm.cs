/*
 * Dialog that lists column items as rows with a visible flag, header text and format. It fills the
 * rows from a list of items linked to grids, and on OK it writes the visible flags and formats
 * back and reorders the list to match the row order. The single-grid overload reads the grid's
 * current columns and applies the result only on OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common
{
    public partial class GvColumnsFm : Form
    {
        public GvColumnsFm()
        {
            InitializeComponent();
            Gbl.InitGv(this.gvColumns);
            this.Text = Txts.Common.ColumnSet;
            clmVisible.HeaderText = Txts.Common.Visible;
            clmHeader.HeaderText = Txts.Common.ClmHeader;
            clmFormat.HeaderText = Txts.Common.Format;
            btnOK.Text = Txts.Common.Ok;
            btnCancel.Text = Txts.Common.Cancel;
            label1.Text = Txts.Common.Rearray;
        }

        // Esc为跳出
        private void GvColumnsFm_KeyDown(object sender, KeyEventArgs e)
        {
            // Closing a modal dialog this way returns Cancel, so nothing is applied.
            if( e.KeyCode == Keys.Escape ) Close();
        }

        // 重载 ShowDialog(DataGridView gv)
        public DialogResult ShowDialog( DataGridView gv )
        {
            // Items are applied to the grid only when the user confirms.
            List<gvColumnItem> cis = Gbl.gvRetCurrentCI( gv );
            DialogResult result = this.ShowDialog( cis, gv );
            if( result == DialogResult.OK ) Gbl.gvApplyCI( gv, cis );
            return result;
        }

        // 重载 ShowDialog(List<gvColumnItem> cis, params DataGridView[] gvs)
        public DialogResult ShowDialog( List<gvColumnItem> cis, params DataGridView[] gvs )
        {
            gvColumns.Rows.Clear();
            for( int i = 0; i < cis.Count; i++ )
            {
                gvColumnItem ci = cis[i];
                ci.LinkColumn( gvs );
                DataGridViewCellCollection cells = Gbl.gvAddNewRow( gvColumns, ci );
                cells[clmVisible.Name].Value = ci.visible;
                if( ci.clm != null )
                {
                    string header = ci.clm.HeaderText;
                    // Custom columns show their name with the prefix replaced by the localized
                    // word, so "clmCustom3" becomes that word followed by "3".
                    if( ci.clm_name.StartsWith( "clmCustom" ) )
                        header = ci.clm_name.Replace( "clmCustom", Txts.Calculate.Custom );
                    cells[clmHeader.Name].Value = header;
                }
                else cells[clmHeader.Name].Value = "{XX}";
                cells[clmFormat.Name].Value = ci.format;
            }
            Gbl.gvSetRowNos( gvColumns );
            gvColumns.ClearSelection();
            DialogResult result = base.ShowDialog();
            if( result == DialogResult.OK )
            {
                // Row i's Tag becomes item i, so any reordering of rows reorders the list; this
                // expects each row's Tag to hold its item.
                for( int i = 0; i < cis.Count; i++ )
                {
                    DataGridViewRow row = gvColumns.Rows[i];
                    DataGridViewCellCollection cells = row.Cells;
                    gvColumnItem ci = row.Tag as gvColumnItem;
                    cis[i] = ci;
                    ci.visible = (bool)cells[clmVisible.Name].Value;
                    ci.format = cells[clmFormat.Name].Value as string ?? "";
                }
            }
            return result;
        }
    }
}
