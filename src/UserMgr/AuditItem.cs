/*
 * Holds one audit entry with an item, an old value, a new value and a reason. The constructor sets
 * them to "", and Read and Write use the same four-string order. ToString shows the change in
 * brackets only when an old or new value exists.
 */
using System;
using System.IO;

namespace Common.UserMgr
{
    public class AuditItem
    {
        /// <summary>
        /// An entry is invalid only when all four fields are blank after trimming. Trim throws on a
        /// null field.
        /// </summary>
        public bool Valid
        { get
            { bool invalid = 
                string.IsNullOrEmpty(item.Trim()) &&
                string.IsNullOrEmpty(oldv.Trim()) &&
                string.IsNullOrEmpty(newv.Trim()) &&
                string.IsNullOrEmpty(reason.Trim());
              return !invalid;
        } }

        public string item;
        public string oldv;
        public string newv;
        public string reason;

        public AuditItem()
        {
            item = "";
            oldv = "";
            newv = "";
            reason = "";

        }

        public override string ToString()
        {
            // For example item "Speed", oldv "1", newv "2" and reason "ok" give "Speed [1 -> 2]
            // ok"; with no values the result is item, two spaces, then reason.
            string vold = (!string.IsNullOrEmpty(oldv) || !string.IsNullOrEmpty(newv)) ? " [" + oldv + " -> " + newv + "] " : "  ";
            return item + vold + reason;
        }

        public void Read(BinaryReader br)
        {
            item = br.ReadString();
            oldv = br.ReadString();
            newv = br.ReadString();
            reason = br.ReadString();
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(item);
            bw.Write(oldv);
            bw.Write(newv);
            bw.Write(reason);
        }

    }
}
