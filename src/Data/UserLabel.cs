/*
 * Holds a compact user identity: the user's name and rank plus the owning user's name and rank. It
 * can be shown as text, resolved to a user object from the global list, and stored in binary as
 * name, rank, owner name, owner rank. UserLabelTime appends a timestamp and signature bytes after
 * those four fields, so data must be read back by the same type that wrote it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Common.Data
{
    /// <summary>
    /// 用户对象的简单标识
    /// </summary>
    public class UserLabel
    {
        /// <summary>用户名称</summary>
        public string name = "*";
        /// <summary>用户等级:管理员或一般工作人员</summary>
        public int rank = 0;
        /// <summary>归属于哪个用户:NOUSER*</summary>
        public string owName = "*";
        /// <summary>管理员或一般工作人员:Gst:0,System:-1</summary>
        public int owRank = 0;

        /// <summary>字符化</summary>
        public override string ToString()
        {
            // The tests run in order, so a rank equal to the admin or assist value is handled
            // before the guest test for ranks of zero or below.
            if (rank == UserRank.admin) return "{"+Txts.OnMain.rkAdmin+"}";
            if (rank == UserRank.assist) return "[" + name + "]";
            if (rank <= 0) return "<"+Txts.OnMain.rkGuest+">";
            // Other ranks get an owner prefix: owner name "ops" and name "op1" give "[ops]op1",
            // unless the owner rank is admin.
            return owRank == UserRank.admin ? "{" + Txts.OnMain.rkAdmin + "}" + name : "[" + owName + "]" + name;
        }

        /// <summary>返回相应的用户</summary>
        public Common.UserMgr.User Ret
        {
            get
            {
                if (rank == UserRank.admin) return Gbl.users[0];
                if (rank == UserRank.guest) return Gbl.guest;
                // Index 0 is skipped because the admin case above already maps to it; a user
                // matches only when both name and rank agree.
                for (int i = 1; i < Gbl.users.Count; i++)
                    if (Gbl.users[i].name == name && Gbl.users[i].rank == rank)
                        return Gbl.users[i];

                // When nothing matches the label's own identity, the owner identity is tried the
                // same way; null means neither was found.
                if (owRank == UserRank.admin) return Gbl.users[0];
                if (owRank == UserRank.guest) return Gbl.guest;
                for (int i = 1; i < Gbl.users.Count; i++)
                    if (Gbl.users[i].name == owName && Gbl.users[i].rank == owRank)
                        return Gbl.users[i];

                return null;
            }
        }

        #region Binary存储

        /// <summary>读取到指定的位置</summary>
        public virtual void Read(BinaryReader br)
        {
            name = br.ReadString(); rank = br.ReadInt32(); owName = br.ReadString(); owRank = br.ReadInt32(); 
        }
        /// <summary>存储到指定的位置</summary>
        public virtual void Write(BinaryWriter bw)
        {
            bw.Write(name); bw.Write(rank); bw.Write(owName); bw.Write(owRank);
        }

        #endregion
    }

    /// <summary>带有时间和数字签名的用户</summary>
    public class UserLabelTime : UserLabel
    {
        /// <summary>时间</summary>
        public DateTime time = DateTime.Now;
        /// <summary>数字签名</summary>
        public byte[] sign = new byte[0];

        /// <summary>从指定的用户标识复制</summary>
        public UserLabelTime(UserLabel ui)
        {
            // A null source leaves the defaults: names "*", ranks 0, the current time and an empty
            // signature.
            if (ui == null) return;

            this.name=ui.name;this.rank=ui.rank;
            this.owName=ui.owName;this.owRank=ui.owRank;
        }
        #region 存储

        /// <summary>存储到指定的位置</summary>
        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            bw.Write(time.ToBinary());
            // The signature is written as an Int32 length followed by its bytes; Read takes the
            // same layout.
            bw.Write(sign.Length);
            bw.Write(sign);
        }

        /// <summary>读取到指定的位置</summary>
        public override void Read(BinaryReader br)
        {
            base.Read(br);
            time = DateTime.FromBinary(br.ReadInt64());
            int length = br.ReadInt32();
            sign = br.ReadBytes(length);
        }

        #endregion
    }
}
