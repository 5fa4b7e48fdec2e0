/*
 * Describes an account: name, rank, key hash, sign bytes, a sealed remembered key (ket) and an
 * index of its owner in Gbl.users. MakeKey hashes "U2000:" + name + key text. FileKeyFm compares
 * that result to its stored values. MakeKet seals the key text and KeyText unseals it. Read and
 * Write keep one field order, with byte arrays prefixed by their length.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using U2000;

namespace Common.UserMgr
{
    public class User
    {
        public const string us = "U2000";

        public string name = "*";
        public int rank = 0;
        public string key = "*"; // 针对离线文件. 全局唯一
        public byte[] sign = new byte[0]; // 登录服务器时校验用
        byte[] ket = new byte[0];

        public int idxOwner = 0;
        /// <summary>
        /// The owner is null for any index outside Gbl.users, negative ones included.
        /// </summary>
        public User Owner
        {
            get 
            { 
                return 0 > idxOwner || idxOwner >= Gbl.users.Count ? null : Gbl.users[idxOwner];
            }
        }

        public override string ToString()
        {
            return name;
        }

        public Common.Data.UserLabel UI
        { get
          { Common.Data.UserLabel ul = new Common.Data.UserLabel();
            ul.name = name;            
            ul.rank = rank;
            User user = Owner;
            ul.owName = user != null ? user.name : "*";
            ul.owRank = user != null ? user.rank : 0;  
            return ul;
          }
        }

        /// <summary>
        /// A rank other than admin, assist or guest shows its owner, its rank number and its name,
        /// for example "{admin text}3: name" for an admin owner. A negative rank throws.
        /// </summary>
        public string Text { get
            {
                if (rank == UserRank.admin)
                    return "{" + Txts.OnMain.rkAdmin + "}";
                else if (rank == UserRank.assist)
                    return "[" + name + "]";
                else if (rank == UserRank.guest)
                    return "<" + Txts.OnMain.rkGuest + ">";
                else
                {   if (rank < 0)
                        throw new Exception("未知用户等级");
                    User user = Owner; 
                    string o = user == null ? "(?)" : user.rank == UserRank.admin ? "{" + Txts.OnMain.rkAdmin + "}" : "[" + user.name + "]";
                    return o + rank + ": " + name;
                }
                }}
 
        /// <summary>
        /// For name "ann" and key "123" the hashed text is "U2000:ann123".
        /// </summary>
        public static string MakeKey(string name, string keytxt)
        {  string txt = us + ":" + name + keytxt;
           byte[] bys = U2000.gbl.Bytes(txt);
           return U2000.en_try.md5.Encrypt(bys, true);
        }

        /// <summary>
        /// The remembered key is sealed for the signed-in account of this computer (DPAPI), with
        /// key as entropy, so the users and logins files alone don't give it back.
        /// </summary>
        public void MakeKet(string keytxt)
        {   byte[] bkey = U2000.gbl.Bytes(key);
            byte[] ka = U2000.gbl.Bytes(us + keytxt);
            // The sealed bytes are one length byte followed by the bytes of "U2000" + keytxt,
            // which KeyText reads back.
            byte[] kb = new byte[ka.Length + 1];
            kb[0] = (byte)ka.Length;
            Array.Copy(ka, 0, kb, 1, ka.Length);
            ket = ProtectedData.Protect(kb, bkey, DataProtectionScope.CurrentUser);
        }

        public User Clone()
        { User ta = new User();
          ta.name = name; 
          ta.rank = rank; 
          ta.key = key; 
          // The arrays are cloned so the copy shares no buffers with this user.
          ta.sign = (byte[])sign.Clone(); 
          ta.ket = (byte[])ket.Clone();
          ta.idxOwner = idxOwner;
          return ta;
        }

        /// <summary>
        /// Unsealing uses key as the same entropy, then reads the length byte and strips the
        /// "U2000" prefix. Any exception, such as another account or a changed key, yields "".
        /// </summary>
        public string KeyText 
        { get
            { try
              { byte[] bkey = U2000.gbl.Bytes(key);
                byte[] ba = ProtectedData.Unprotect(ket, bkey, DataProtectionScope.CurrentUser);
		        int kln = ba[0];
		        byte[] k = new byte[kln];
		        Array.Copy(ba, 1, k, 0, kln);
		        return U2000.gbl.Str(k).Substring(us.Length);
              }
              catch
              { return "";
              }
            }
        }

        /// <summary>
        /// The fields are read in the order Write puts them, with sign and ket each taken after
        /// their Int32 length.
        /// </summary>
        public void Read(BinaryReader br)
        {
            name = br.ReadString();
            rank = br.ReadInt32();
            key = br.ReadString();
            int n;
            n = br.ReadInt32();
            sign = br.ReadBytes(n);
            n = br.ReadInt32();
            ket = br.ReadBytes(n);
            idxOwner = br.ReadInt32();

        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(name);
            bw.Write(rank);
            bw.Write(key);
            bw.Write(sign.Length);
            bw.Write(sign);
            bw.Write(ket.Length);
            bw.Write(ket);
            bw.Write(idxOwner);

        }

    }
}
