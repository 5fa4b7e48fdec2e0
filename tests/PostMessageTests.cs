/*
 * A message posted through Gbl.PostMessage to a shown form must reach the form's WndProc.
 */
using System;
using System.Windows.Forms;
using Common;
using Xunit;

namespace Tests
{
    public class PostMessageTests
    {
        class Receiver : Form
        {
            public int got;
            protected override void WndProc(ref Message m)
            {
                // Only this message is counted, and every message still goes to the base handler.
                if (m.Msg == Gbl.WM_USER + 1) got++;
                base.WndProc(ref m);
            }
        }

        [Fact]
        public void APostedMessageReachesTheWindowProcedure()
        {
            using (Receiver form = new Receiver())
            {
                form.Show();
                Assert.NotEqual(0, Gbl.PostMessage(form.Handle, Gbl.WM_USER + 1, 0, 0));
                // Posting only queues the message, so nothing is counted until the loop pumps it.
                Assert.Equal(0, form.got);
                DateTime end = DateTime.Now.AddSeconds(5);
                while (form.got == 0 && DateTime.Now < end) Application.DoEvents();
                // Exactly one arrival is expected within the five seconds.
                Assert.Equal(1, form.got);
            }
        }
    }
}
