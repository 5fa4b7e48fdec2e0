/*
 * Wraps a compound-definition data object D as a method part that can be compared, copied, diffed
 * for the audit trail and stored in binary. From and Read both call CalculateFunc on D after
 * loading. Changes records the response style, the amount style and the unit. It then matches
 * compounds by name, giving each one's equation before and after.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Common;
using Common.UserMgr;

namespace Common.MethodUC
{
    /// <summary>
    /// 物质定义的综合UserControl
    /// </summary>
    public class Compounds : mPart
    {
        #region 存储

        /// <summary>UserControl数据源</summary>
        public U2000.calibrate.Cmpds D = new U2000.calibrate.Cmpds();

        /// <summary>检测两个对象数据是否相等</summary>
        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;
            Compounds cd = part as Compounds;
            return this.D.Identical(cd.D);
        }
        /// <summary>将参数复制为指定对象的完全拷贝</summary>
        public override void From(mPart part)
        {
            base.From(part);
            Compounds cd = part as Compounds;
            // D.CalculateFunc runs after every copy, as it does after every read.
            this.D.From(cd.D); this.D.CalculateFunc();
        }

        /// <summary>返回二个物质定义对象的不同之处</summary>
        public override List<AuditItem> Changes(mPart part)
        {
            List<AuditItem> aiList = base.Changes(part);
            U2000.calibrate.Cmpds newD = (part as Compounds).D;
            init_chg(aiList, Txts.Compounds.Compounds + ": ");
            change(Txts.Compounds.RespStyle, D.RespStyle, newD.RespStyle, RespStyleValue);
            change(Txts.Compounds.AmtStyle, D.AmtStyle, newD.AmtStyle, AmtStyleValue);
            change(Txts.Compounds.AmtUnit, D.AmtUnit, newD.AmtUnit);

            // A compound present only in the old data is recorded with its old equation and "×" as
            // the new value.
            for (int i = 0; i < D.List.Count; i++)
            {
                U2000.calibrate.Cmpd item = D.List[i]; bool has = false;
                for (int j = 0; j < newD.List.Count; j++)
                    if (newD.List[j].name == item.name) has = true;
                if (!has) change(Txts.Calculate.Compound + ", " + item.name, item.func.GetEquationStr(), "×");
            }

            // Every compound in the new data is recorded against the old compound of the same
            // name, or against an empty string when it is new. With duplicate names, the last
            // match is used.
            for (int i = 0; i < newD.List.Count; i++)
            {
                U2000.calibrate.Cmpd item = newD.List[i];
                U2000.calibrate.Cmpd oldItem = null;
                for (int j = 0; j < D.List.Count; j++)
                    if (D.List[j].name == item.name) oldItem = D.List[j];
                if (oldItem != null)
                    change(Txts.Calculate.Compound + ", " + item.name,
                        oldItem.func.GetEquationStr(), item.func.GetEquationStr());
                else
                    change(Txts.Calculate.Compound + ", " + item.name,
                        "", item.func.GetEquationStr());
            }

            return aiList;
        }
        /// <summary>系统检测值的字符串形式<return/>
        /// 以方便存储操作记录</summary>
        string AmtStyleValue(object value)
        {
            return CompoundsUC.RetAmtStyle((U2000.calibrate.AmtStyle)value);
        }

        /// <summary>从指定的位置读取</summary>
        public override void Read(System.IO.BinaryReader br)
        {
            base.Read(br);
            // Only version 0 reads D; for any other number D is left unread, yet CalculateFunc
            // still runs.
            int version = br.ReadInt32();
            switch (version)
            {
                case 0: this.D.Read(br); break;
            }
            D.CalculateFunc();
        }
        /// <summary>存储到指定的位置</summary>
        public override void Write(System.IO.BinaryWriter bw)
        {
            base.Write(bw);
            // The 0 written here is the version that Read switches on.
            bw.Write(0);
            D.Write(bw);
        }

        #endregion
    }
}
