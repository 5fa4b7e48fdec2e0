/*
 * Result helpers of the integration page that the report uses: the name of a manual command
 * style and the value of a result column for a peak or a peak group.
 */
using System;
using U2000.analysis;
using Common.Data;

namespace Common.MethodUC
{
    public class ItgResultUC
    {
        public static string ManuStyleStr(ManualStyle style)
        {
            throw new NotImplementedException();
        }

        public static object pk_result(Peak peak, bool gv, string clm, string header)
        {
            throw new NotImplementedException();
        }

        public static object gp_result(Group group, bool gv, string clm, peak[] peaks)
        {
            throw new NotImplementedException();
        }
    }
}
