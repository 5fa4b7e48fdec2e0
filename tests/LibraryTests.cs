/*
 * These tests exercise shared library code against the real Audit folder under
 * Application.StartupPath, live WinForms grids and the static interface texts. An audit entry
 * written by Gbl.WriteLog is read back with LogItem.Read and then altered by one byte. A
 * DragGridView drag is passed straight to its protected OnDragOver. An Md5 list is built, saved,
 * loaded and used to check changed files. Texts are written and reread through Txts.TxtsFile, and
 * a grid prepared by Gbl.InitGv parses an edit into its column's type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Data;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void AnAuditEntryReadsBackGoodAndAChangedByteMakesItBad()
        {
            // The newest file under Audit is then taken as this entry, so the test relies on no
            // other write landing after it.
            Gbl.WriteLog(LogItemStyle.InsConfig1, "operate", "before", "after");
            string[] files = Directory.GetFiles(Path.Combine(Application.StartupPath, "Audit"), "*", SearchOption.AllDirectories);
            string file = files[0];
            // On equal write times the file met first in the listing is kept.
            foreach (string f in files) if (File.GetLastWriteTime(f) > File.GetLastWriteTime(file)) file = f;

            LogItem item = LogItem.Read(file);
            // The untouched file must pass its integrity check before the altered one is shown to
            // fail it.
            Assert.True(item.good);
            Assert.Equal(LogItemStyle.InsConfig1, item.style);
            Assert.Equal("before", item.note1);

            byte[] bytes = File.ReadAllBytes(file);
            // note1 is written as its length, 6, and its letters: change the 'b' that follows.
            int at = 0;
            while (bytes[at] != 6 || System.Text.Encoding.ASCII.GetString(bytes, at + 1, 6) != "before") at++;
            // The search stops on the length byte, so step past it to the 'b'.
            at++;
            // The byte count stays the same, so the entry still parses and note1 reads "Before",
            // yet good must now be false.
            bytes[at] = (byte)'B';
            File.WriteAllBytes(file, bytes);
            item = LogItem.Read(file);
            Assert.Equal("Before", item.note1);
            Assert.False(item.good);

            // Three events in a row, two or more within one second: each keeps its own file.
            string operate = Guid.NewGuid().ToString("N");
            // The fresh GUID as operate singles out these three entries among everything already
            // in the folder.
            for (int i = 0; i < 3; i++) Gbl.WriteLog(LogItemStyle.InsConfig1, operate, i.ToString(), "");
            files = Directory.GetFiles(Path.Combine(Application.StartupPath, "Audit"), "*", SearchOption.AllDirectories);
            // Sorting the notes makes the order of the files irrelevant; getting 0, 1 and 2 shows
            // that no write overwrote another.
            Assert.Equal(new[] { "0", "1", "2" }, files.Select(LogItem.Read).Where(l => l.operate == operate).Select(l => l.note1).OrderBy(n => n));
        }

        [Fact]
        public void RowsDraggedFromAnotherGridFindNoTargetHere()
        {
            using (Form form = new Form())
            {
                DragGridView gv = new DragGridView(), other = new DragGridView();
                foreach (DragGridView g in new[] { gv, other }) { g.Columns.Add("clm", "clm"); g.RowCount = 3; form.Controls.Add(g); }
                // The second grid is placed to the right of the first, so the point on the first
                // grid's row 1 lies only over that grid.
                other.Left = gv.Right + 10;
                form.Show();
                other.Rows[0].Selected = true;
                Rectangle row = gv.GetRowDisplayRectangle(1, false);
                Point at = gv.PointToScreen(new Point(row.Left + row.Width / 2, row.Top + row.Height / 2));
                // The data is the other grid's selected rows, and the point is in screen
                // coordinates. The effect starts as None and Move is the allowed effect.
                DragEventArgs over = new DragEventArgs(new DataObject(other.SelectedRows), 1, at.X, at.Y, DragDropEffects.Move, DragDropEffects.None);
                // This grid has captured no rows of its own; the drag passes over it.
                typeof(DragGridView).GetMethod("OnDragOver", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(gv, new object[] { over });
                // Because the effect started as None, Move here is set by OnDragOver itself.
                Assert.Equal(DragDropEffects.Move, over.Effect);
            }
        }

        [Fact]
        public void TheInstallationCheckReportsAModifiedFile()
        {
            // A unique temporary folder keeps runs apart and holds only the two files.
            string dir = Path.Combine(Path.GetTempPath(), "md5-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.dll"), "aaaa");
            File.WriteAllText(Path.Combine(dir, "b.dll"), "bbbb");
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            Md5 made = new Md5();
            // The BackgroundWorker reports progress, so Create is given one.
            made.Create(dir, null, bgw);
            string list = Path.Combine(dir, "list.md5");
            Assert.True(U2000.gbl.Save(made.Save, list));
            Md5 check = new Md5();
            Assert.True(U2000.gbl.Load(check.Load, list));
            // The list counts only the two dlls, because list.md5 is written after Create.
            Assert.Equal(2, check.items.Count);

            // The new content has the same length with one letter changed, so only its content
            // sets it apart.
            File.WriteAllText(Path.Combine(dir, "b.dll"), "bbbB");
            MdItem a = Md5.NewItem(new FileInfo(Path.Combine(dir, "a.dll")));
            MdItem b = Md5.NewItem(new FileInfo(Path.Combine(dir, "b.dll")));
            a.Check(check);
            b.Check(check);
            Assert.True(a.good);
            Assert.Equal(Txts.Help.Passed, a.status);
            Assert.False(b.good);
            Assert.Equal(Txts.Help.Modified, b.status);
            // This line is reached only if every assertion above passes.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InterfaceTextsSavedThenLoadedComeBack()
        {
            string saved = Txts.Common.Open, about = Txts.About.AboutNewOn;
            // As the later assertions require, false writes the current texts out and true reads
            // them back.
            Txts.TxtsFile(false);
            try
            {
                Txts.Common.Open = "changed";
                Txts.About.AboutNewOn = "changed";
                // Reading back must overwrite both "changed" values with the saved ones.
                Txts.TxtsFile(true);
                Assert.Equal(saved, Txts.Common.Open);
                Assert.Equal(about, Txts.About.AboutNewOn);
            }
            finally { Directory.Delete(Application.StartupPath + U2000.txts.dir, true); }
        }
    
        [Fact]
        public void AnEditedGridCellHoldsAValueOfItsColumnsType()
        {
            using (Form form = new Form())
            {
                DataGridView gv = new DataGridView();
                DataGridViewTextBoxColumn clm = new DataGridViewTextBoxColumn();
                clm.ValueType = typeof(float);
                gv.Columns.Add(clm);
                gv.RowCount = 2;
                form.Controls.Add(gv);
                Gbl.InitGv(gv);
                form.Show();
                gv.CurrentCell = gv.Rows[0].Cells[0];
                gv.BeginEdit(true);
                gv.EditingControl.Text = "10.5";
                gv.EndEdit();
                // The value must be the float 10.5f, not the typed string.
                Assert.Equal(10.5f, gv.Rows[0].Cells[0].Value);
            }
        }
    }
}
