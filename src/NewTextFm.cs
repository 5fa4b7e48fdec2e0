/*
 * A small dialog that asks for the text of a new label on the chromatogram.
 */
using System;
using System.Windows.Forms;

namespace Common
{
    public class NewTextFm : Form
    {
        public string Content { get { throw new NotImplementedException(); } }
    }
}
