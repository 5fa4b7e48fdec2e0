/*
 * Base for plain-text archive files: Load feeds each line of arc_file to Read, and Save creates
 * the folder if needed and then lets Write replace the file. Subclasses override Read and Write
 * and must set arc_file first.
 */
using System.Text;
using System.IO;

namespace Common
{
    /// <summary>
    /// 操作档案的读取及保存
    /// </summary>
    public class ArcRW
    {
        private string al;
        public virtual string arc_file
        {
            get { return al; }
            set { al = value; }
        }
        public virtual void Read(string line)
        {
        }
        public virtual void Write(StreamWriter sw)
        {
        }
        /// <summary>
        /// Returns false without calling Read when the file is missing. Lines are decoded with the
        /// system's default ANSI code page, the same encoding Save uses.
        /// </summary>
        public virtual bool Load()
        {
        	if (!File.Exists(arc_file)) return false;
            using (StreamReader sr = new StreamReader(arc_file, System.Text.Encoding.Default))
            {
                while (!sr.EndOfStream)
                    Read(sr.ReadLine());
            }
            return true;
        }
        public virtual void Save()
        {
            DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(arc_file));
            if (!di.Exists)
                di.Create();
            // Passing false overwrites any existing file instead of appending to it.
            using (StreamWriter sw = new StreamWriter(arc_file, false, System.Text.Encoding.Default))
            {
                Write(sw);
            }
        }
    }
}
