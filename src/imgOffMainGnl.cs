/*
 * Lazily loads and caches a second set of icons from the directory given to the constructor, using
 * the same load-on-first-read pattern as imgOnMain.
 */
using System.Drawing;

namespace Common
{
    public class imgOffMainGnl : imgs
    {
        /// <summary>
        /// Each field stays null until its property is read, and a null load result is retried on
        /// the next read.
        /// </summary>
        Image overlap, defaulT, import, export, applyall;
        Image envrn, spec, offline;
        public imgOffMainGnl(string dir) : base(dir) { }

        public Image Overlap { get { return overlap == null ? overlap = load("重叠模式") : overlap; } }
        public Image Default { get { return defaulT == null ? defaulT = load("默认") : defaulT; } }
        public Image Import { get { return import == null ? import = load("导入") : import; } }
        public Image Export { get { return export == null ? export = load("导出") : export; } }
        public Image Applyall { get { return applyall == null ? applyall = load("全应用") : applyall; } }
        public Image Envrn { get { return envrn == null ? envrn = load("环境") : envrn; } }
        public Image Spec { get { return spec == null ? spec = load("光谱") : spec; } }
        public Image  Offline { get { return offline == null ? offline = load("离线") : offline; } }
    }
}
