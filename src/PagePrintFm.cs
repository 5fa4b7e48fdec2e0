/*
 * The page-printing dialog.
 */
using System;
using System.Windows.Forms;

namespace Common
{
    public class PagePrintFm : Form
    {
    }
}
