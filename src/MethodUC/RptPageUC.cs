/*
 * Page setup of a report: edits every field of an RptPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.MethodUC
{
    public class RptPageUC : UserControl
    {
        public class PageSize
        {
            public string name;
            public Size size;
            public PageSize(string name, int width, int height) { this.name = name; size = new Size(width, height); }
        }

        public static List<PageSize> sizes = new List<PageSize>();
        public static int szDefault = 0;
        public RptPage rptPage = new RptPage();

        public void Refresh(bool read) { throw new NotImplementedException(); }
    }
}
