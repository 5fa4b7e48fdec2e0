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

        public MyPrintDoc()
        {   PrintController = new StandardPrintController();
        }

        PrintEventHandler onBeginPrint = null;
        PrintPageEventHandler onPrintPage = null;

        public void Print(RptPage rptPage, 
                          PrintEventHandler onBeginPrint, 
                          PrintPageEventHandler onPrintPage,
                          string operate, string note1, string note2)
        {
            PrinterSettings = Gbl.dlgPrint.PrinterSettings;
            tag.pgSize = rptPage.PgSize;
            DefaultPageSettings.PaperSize = new PaperSize("Custom", tag.pgSize.Width, tag.pgSize.Height);
            DefaultPageSettings.Landscape = tag.landscape = rptPage.Landscape;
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
            IntPtr hh = e.Graphics.GetHdc();
            Metafile mf = new Metafile(ms, hh);
            Graphics g = Graphics.FromImage(mf);

            PrintPageEventArgs ne = new PrintPageEventArgs(g, e.MarginBounds, e.PageBounds, e.PageSettings);

            if (onPrintPage != null)
            { onPrintPage(this, ne);
              MyPrinter.WaterMarkDraw(ne);
            }

            g.Dispose();
            e.Graphics.ReleaseHdc(hh);
            e.HasMorePages = ne.HasMorePages;

            base.OnPrintPage(e);
            e.Graphics.DrawImage(mf, 0, 0,
                    new RectangleF(0, 0, mf.Width * 1.5f, mf.Height * 1.5f),
                    GraphicsUnit.Pixel);
            mf.Dispose();

            tag.metas.Add(ms);

         }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);

            if (e.Cancel || e.PrintAction != PrintAction.PrintToPrinter)
                return;
            if (string.IsNullOrEmpty(logItem.note1))
                logItem.note1 = MyPrinter.CurTitle;
            logItem.tag = tag.ToBytes;
            logItem.Write();
        }

    } //~ MyPrintDoc ==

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
            page_no = 0;

            try
            { dp.Print();
            }
            catch (System.Exception ex)
            { U2000.gbl.MsgI(Txts.ViewPrint.Print, ex.Message);
            }
            
        }

        void PrintPage(object sender, PrintPageEventArgs ev)
        { var ms = metas[page_no++];
          ev.HasMorePages = page_no < metas.Count;
          ms.Position = 0;
          Metafile mf = new Metafile(ms);
          RectangleF rtf1 = new RectangleF(0, 0, mf.Width * 1.5f, mf.Height * 1.5f);
          ev.Graphics.DrawImage(mf, 0, 0,
                rtf1, GraphicsUnit.Pixel);
          mf.Dispose();

        }
    }
}
