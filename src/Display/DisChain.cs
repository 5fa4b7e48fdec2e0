/*
 * Keeps a history of display ranges with a cursor No, which Current reads. Append discards every
 * entry after the cursor, adds the new range and moves the cursor onto it. Once 20 entries exist,
 * the oldest is shifted out instead of the array growing. A new chain starts with one default
 * range, so Current starts non-null.
 */
using System;

namespace Common.Display
{
    /// <summary>DisLg链表结构</summary>
    public class DisChain
    {
        /// <summary>编号0~19</summary>
        const int MaxDisLgNum = 20;

        /// <summary>状态链表</summary>
        DisLg[] disLgs = new DisLg[1];
        /// <summary>状态链表的指针</summary>
        public int No = 0;

        public DisChain()
        {
            disLgs[0] = new DisLg(true);
        }

        /// <summary>返回disLgs有效的记录个数</summary>
        public int Num { get { return disLgs.Length; } }

        /// <summary>返回是否有前一状态</summary>
        public bool HasPrev { get { return No > 0; } }
        /// <summary>返回是否有后一状态</summary>
        public bool HasNext { get { return No >= 0 && No < Num - 1; } }

        /// <summary>清空链表并以指定对象作为唯一记录</summary>
        public void ClearAdd(DisLg disLg)
        {
            disLg.Validate();
            disLgs = new DisLg[1];
            disLgs[0] = disLg;
            No = 0;
        }
        /// <summary>设置当前位置的DisLg对象，一定要始终有效</summary>
        public bool Append(DisLg disLg)
        {
            return Append(disLg, false);
        }
        /// <summary>设置当前位置的DisLg对象，一定要始终有效</summary>
        public bool Append(DisLg disLg, bool must)
        {
            // A null range is refused. Otherwise it is validated first, and unless must is set, a
            // range equal to the current entry in x and y (z is not compared) is refused,
            // returning false.
            if (disLg == null) return false;

            disLg.Validate();

            // 检查相同对象
            if (!must && No >= 0 && disLgs[No].Equals(disLg, true)) return false;

            // Example: with 5 entries and No at 2, the array shrinks to 3, the new range goes to
            // index 3 and No becomes 3.
            if (No >= 0) Array.Resize(ref disLgs, No + 1);

            // 最大数
            if (Num >= MaxDisLgNum)
            {
                // When full, entries shift down by one and index 0 is dropped; No stays on the
                // last slot, where the new range is stored.
                for (int i = 0; i < Num - 1; i++) disLgs[i] = disLgs[i + 1];
            }
            // 没达到最大值
            else
            {
                No = Num;
                Array.Resize(ref disLgs, Num + 1);
            }

            disLgs[No] = disLg;
            return true;
        }

        /// <summary>置换当前显示区域参数值</summary>
        public void Replace(DisLg disLg, bool validate)
        {
            if (disLg == null) return;

            if (validate) disLg.Validate();

            if (Num == 0 || No < 0) throw new Exception("不可能！");

            // The current entry's values are overwritten in place, so the chain keeps its own
            // object rather than the argument.
            disLgs[No].LoadFrom(disLg);
        }

        /// <summary>返回当前静息状态下的显示尺</summary>
        public DisLg Current
        {
            get
            {
                if (No == -1) return null;
                return disLgs[No];
            }
        }
    }

}
