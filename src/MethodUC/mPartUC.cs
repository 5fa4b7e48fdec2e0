/*
 * Code half of the base of the method pages. part is the page's own copy of a method part, which
 * the controls show and edit; ptFmMtd is the method's part that the page is bound to. Binding
 * copies it into part and shows it; Adopt writes the controls into part and, when they differ,
 * copies part into the method's part and marks it changed.
 */
using System;
using System.Windows.Forms;

namespace Common.MethodUC
{
    public partial class mPartUC : UserControl
    {
        public mPart part;
        private mPart _ptFmMtd;

        public mPartUC()
        {
            InitializeComponent();
            // The pages' designers place the Adopt button on the page itself.
            Controls.Add(btnAdopt);
            btnAdopt.Text = Txts.Common.Adopt;
        }

        /// <summary>
        /// The method's part that this page edits; setting it loads a copy into the controls.
        /// </summary>
        public mPart ptFmMtd
        {
            get { return _ptFmMtd; }
            set
            {
                _ptFmMtd = value;
                if (value == null) return;
                part.From(value);
                part.method = value.method;
                Refresh(true);
            }
        }

        /// <summary>
        /// With read true the controls show part; with false they are written into part. The
        /// pages extend it; false when there is no part.
        /// </summary>
        protected virtual bool Refresh(bool read)
        {
            return part != null;
        }

        /// <summary>
        /// Input that cannot be read (Refresh(false) throws) is reported and nothing is adopted.
        /// </summary>
        private void btnAdopt_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Refresh(false)) return;
            }
            catch (Exception ex)
            {
                U2000.gbl.MsgE(Txts.Common.CheckInput, ex.Message);
                return;
            }
            if (ptFmMtd == null) return;
            if (ptFmMtd.Identical(part)) return;
            ptFmMtd.From(part);
            ptFmMtd.AdoptChanged = true;
        }
    }
}
