/*
 * The page-printing dialog that Gbl keeps ready (Gbl.dlgPagePrint).
 */
using System.Windows.Forms;

namespace Common
{
    public class PagePrintFm : Form
    {
        public PagePrintFm()
        {
            Text = Txts.ViewPrint.Print;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
