/*
 * MyPrintDoc prints a report through handlers supplied by the caller. Each page is drawn into a
 * bitmap at three times the page size, sent to the printer, and kept as a PNG in an asRptPrintTag.
 * When a real print ends, those pages are written as bytes into a LogItem. asRptPrintTag holds the
 * page size, the orientation and those PNG streams, serializes them with Read, Write and ToBytes,
 * and can print them again page by page.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Common.Data
{
    public class MyPrintDoc : PrintDocument
    {   private LogItem logItem = null; // 全局内保存内容
        private asRptPrintTag tag = new asRptPrintTag(); // 自由的将提供的打印页框属性保存

        /// <summary>
        /// StandardPrintController sends pages without a progress dialog.
        /// </summary>
        public MyPrintDoc()
        {   PrintController = new StandardPrintController();
        }

        PrintEventHandler onBeginPrint = null;
        PrintPageEventHandler onPrintPage = null;

        /// <summary>
        /// The handlers are stored before Print() because Print runs OnBeginPrint and OnPrintPage,
        /// which call them. A print failure is shown as a message and is not rethrown.
        /// </summary>
        public void Print(RptPage rptPage, 
                          PrintEventHandler onBeginPrint, 
                          PrintPageEventHandler onPrintPage,
                          string operate, string note1, string note2)
        {
            PrinterSettings = Gbl.dlgPrint.PrinterSettings;
            tag.pgSize = rptPage.PgSize;
            // PaperSize uses hundredths of an inch.
            DefaultPageSettings.PaperSize = new PaperSize("Custom", tag.pgSize.Width, tag.pgSize.Height);
            DefaultPageSettings.Landscape = tag.landscape = rptPage.Landscape;
            // CurTitle is cleared so that OnEndPrint can use a title set during this print as the
            // fallback for note1.
            MyPrinter.CurTitle = "";

            logItem = new LogItem();
            logItem.style = LogItemStyle.RptPrint;
            logItem.operate = operate;
            logItem.note1 = note1;
            logItem.note2 = note2;

            this.onBeginPrint = onBeginPrint;
            this.onPrintPage = onPrintPage;

            try
            { Print();
            }
            catch (System.Exception ex)
            { U2000.gbl.MsgI(Txts.ViewPrint.Print, ex.Message);
            }

        }

        /// <summary>
        /// Pages from an earlier run are dropped first. The watermark is reset after the caller's
        /// begin handler has run.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        { tag.metas.Clear();

          base.OnBeginPrint(e);

          if (onBeginPrint != null) 
              onBeginPrint(this, e);
          MyPrinter.WaterMarkReset();
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        { 
            MemoryStream ms = new MemoryStream();
            // The page is recorded as a 300 dpi image (three pixels to the printer's hundredth of an
            // inch), not a Metafile: Mono's libgdiplus records nothing into one (it stays 0x0, empty).
            Bitmap mf = new Bitmap(e.PageBounds.Width * 3, e.PageBounds.Height * 3);
            Graphics g = Graphics.FromImage(mf);
            g.ScaleTransform(3, 3);

            // The caller draws on the bitmap with the printer's bounds unchanged, and the 3x scale
            // maps them to pixels: an 850 x 1100 page becomes a 2550 x 3300 bitmap.
            PrintPageEventArgs ne = new PrintPageEventArgs(g, e.MarginBounds, e.PageBounds, e.PageSettings);

            // With no handler the blank bitmap is still printed and stored, and HasMorePages stays
            // false.
            if (onPrintPage != null)
            { onPrintPage(this, ne);
              MyPrinter.WaterMarkDraw(ne);
            }

            // The drawing Graphics is released before the bitmap is printed and encoded.
            g.Dispose();
            e.HasMorePages = ne.HasMorePages;

            base.OnPrintPage(e);
            e.Graphics.DrawImage(mf, e.PageBounds);
            mf.Save(ms, ImageFormat.Png);
            mf.Dispose();

            // The stream stays open, because tag.metas owns it until the next OnBeginPrint clears
            // the list.
            tag.metas.Add(ms);

         }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);

            // Mono leaves PrintAction at PrintToFile for every print; only a preview is not logged.
            if (e.Cancel || e.PrintAction == PrintAction.PrintToPreview)
                return;
            // An empty note1 falls back to whatever title the page handlers set on MyPrinter.
            if (string.IsNullOrEmpty(logItem.note1))
                logItem.note1 = MyPrinter.CurTitle;
            logItem.tag = tag.ToBytes;
            logItem.Write();
        }

    } //~ MyPrintDoc ==

    /// <summary>
    /// The byte layout is width, height, landscape, page count, then each page as a length and its
    /// PNG bytes; Read and Write must keep this order.
    /// </summary>
    public class asRptPrintTag
    {
        public List<MemoryStream> metas = new List<MemoryStream>();
        public Size pgSize;
        public bool landscape;

        public void Read(BinaryReader br)
        { pgSize.Width = br.ReadInt32();
          pgSize.Height = br.ReadInt32();
          landscape = br.ReadBoolean();
          metas.Clear();
          int n = br.ReadInt32();
          for (int i = 0; i < n; i++)
          { MemoryStream ms = new MemoryStream();
            byte[] bys = br.ReadBytes(br.ReadInt32());
            ms.Write(bys, 0, bys.Length);
            metas.Add(ms);
          }
        }

        public void Write(BinaryWriter bw)
        { bw.Write(pgSize.Width);
          bw.Write(pgSize.Height);
          bw.Write(landscape);
          bw.Write(metas.Count);
          for (int i = 0; i < metas.Count; i++)
          { byte[] bys = metas[i].ToArray();
            bw.Write(bys.Length);
            bw.Write(bys);
          }
         }
        /// <summary>
        /// Each get serializes the current fields into a new array.
        /// </summary>
        public byte[] ToBytes
        { get
			{ MemoryStream ms = new MemoryStream();
              BinaryWriter bw = new BinaryWriter(ms);
            try
              { Write(bw);
                return ms.ToArray();
              } 
            finally
              { bw.Close();
                ms.Close();
              }
        } }


        /// <summary>
        /// The PrintDocument is created once and the PrintPage handler attached once, so repeated
        /// Print calls don't stack handlers.
        /// </summary>
        PrintDocument dp = null;
        int page_no = 0;
        public void Print(PrinterSettings printer)
        {   if (metas.Count == 0) 
                return;
            if (dp == null)
            { dp = new PrintDocument();
              dp.PrintController = new StandardPrintController();
              dp.PrintPage += PrintPage;
            }
            dp.PrinterSettings = printer;
            dp.DefaultPageSettings.PaperSize = new PaperSize("Custom", pgSize.Width, pgSize.Height);
            dp.DefaultPageSettings.Landscape = landscape; 
            // The page counter restarts so every print begins at the first stored page.
            page_no = 0;

            try
            { dp.Print();
            }
            catch (System.Exception ex)
            { U2000.gbl.MsgI(Txts.ViewPrint.Print, ex.Message);
            }
            
        }

        /// <summary>
        /// Each callback prints the next stored page and asks for more until the last one. Position
        /// is reset because a written stream sits at its end.
        /// </summary>
        void PrintPage(object sender, PrintPageEventArgs ev)
        { var ms = metas[page_no++];
          ev.HasMorePages = page_no < metas.Count;
          ms.Position = 0;
          Image mf = Image.FromStream(ms);
          ev.Graphics.DrawImage(mf, ev.PageBounds);
          mf.Dispose();

        }
    }
}
