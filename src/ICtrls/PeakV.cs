/*
 * The values of one result peak handed to instrument plug-ins (Gbl.Make).
 */
namespace Common.ICtrls
{
    public class PeakV
    {
        public string name, group;
        public float area, areaPer, height, heightPer, amount, amountPer;
        public float custom0, custom1, custom2, custom3;
    }
}
