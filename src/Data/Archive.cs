/*
 * Holds one audit record (rank, user, time, audit entries, a method and a note), saves and loads
 * it in a fixed field order, and prints it. Init must run before Print: it flattens the record
 * into text lines and keeps the page settings. Print then draws those lines and can be called
 * again on a new page to continue where it stopped.
 */
using System;
using System.Collections.Generic;
using Common.MethodUC;
using System.IO;
using System.Drawing;
using Common.UserMgr;

namespace Common.Data
{
    // 审计记录
    public class Archive
    {
        /// <summary>
        /// Indent put before each audit entry and the note, and between the title and the record
        /// text.
        /// </summary>
        private const string blank = "    ";
        public string name = Gbl.ParseFmt(
           "%Y%M%D%h%m%s-%C", 0);                                 // 时间/名称/
        public string text = "*";
        public int uRank = 0;                                       // 用户组级
        public string pname = "*";                                  // 操作用户
        public DateTime date = DateTime.Now;                        // 时间
        public List<AuditItem> ais = new List<AuditItem>();         // 审计条目
        public Method method = new Method();                        // 方法
        public string note = "";
        public Image image;
        #region 显示内容
        private List<string> lines = new List<string>();            // 结果区显示内容行
        private RptPage page;                                       // 打印页面配置
        private int i1;                                             // 记录最新打印内容行数 
        // <summary> 图标序号</summary>
        public int ImgIndex { get { switch( uRank )
        {
            case UserRank.admin: return 0;
            case UserRank.assist: return 1;
            case UserRank.guest: return 3;
            default: return 2;
        } } }
        // <summary> 从文件流中读取信息 </summary>
        public void Read( BinaryReader br )
        {
            // Fields must be read in exactly the order Write emits them.
            name = br.ReadString(); text = br.ReadString();
            uRank = br.ReadInt32(); pname = br.ReadString();
            date = DateTime.FromBinary( br.ReadInt64() );
            ais.Clear();
            int len = br.ReadInt32();
            for(int i = 0; i < len; i++)
            {
                AuditItem ai = new AuditItem(); ai.Read( br );
                ais.Add( ai );
            }
            // The method block is read whole by its length, so the outer stream ends up just past
            // it even if MtdRead consumes fewer bytes.
            len = br.ReadInt32();
            byte[] bs = br.ReadBytes( len );
            MyMemoryStream stream = new MyMemoryStream( bs );
            {
                FileStream file = br.BaseStream as FileStream;
                if( file != null ) stream.Tag = file.Name;
            }
            BinaryReader tmpbr = new BinaryReader( stream );
            method.MtdRead( tmpbr );
            tmpbr.Close(); stream.Close();
            note = br.ReadString();
        }

        // <summary> 写到文件流中 </summary>
        public void Write( BinaryWriter bw )
        {
            bw.Write( name ); bw.Write( text );
            bw.Write( uRank ); bw.Write( pname );
            bw.Write( date.ToBinary() );
            bw.Write( ais.Count );
            for( int i = 0; i < ais.Count; i++ ) ais[i].Write( bw );
            // The method is written to its own buffer first so that its byte length can be written
            // before it.
            MemoryStream stream = new MemoryStream(); BinaryWriter tmpbw = new BinaryWriter( stream );
            method.MtdWrite( tmpbw );
            byte[] bs = stream.ToArray(); tmpbw.Close(); stream.Close();
            bw.Write( bs.Length ); bw.Write( bs );
            bw.Write( note );
        }

        // <summary>从ReportEdit载入预览界面设置</summary>
        public void Init( ReportEdit rptEdit )
        {
            this.page = rptEdit.Page;
            this.lines.Clear();
            string title = Txts.OffMain.Date + ": " + date.ToLongDateString() +
                            " " + date.ToLongTimeString();
            lines.Add( title + blank + text );            // 结果区主标题
            for( int i = 0; i < ais.Count; i++ ) lines.Add( blank + ais[i].ToString() ); // 追加各审计条目   
            if( !string.IsNullOrEmpty( note ) )
                lines.Add( blank + Txts.OffMain.Note + ": " + note );
            // Rewinds printing so the next Print starts again from the title line.
            i1 = 0;
        }

        // <summary>方法内容绘图进打印设备, 未绘完返回false(可调用分页方法)</summary>
        public bool Print( Graphics g, Rectangle margin, ref float curY )
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            while( i1 < lines.Count )
            {
                if( !MyPrinter.String( g, page, margin, ref curY, lines[i1] ) ) return false;
                i1++;
            }
            return true;
        }
        #endregion
    }

}
