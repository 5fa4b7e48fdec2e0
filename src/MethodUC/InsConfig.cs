/*
 * The instrument-configuration part of a method. The instrument settings themselves belong to
 * the plug-ins and are kept with the record (U20.U2000_insconfig); this part carries only the
 * common part data, so it takes part in Adopt, Changes and the method file like the others.
 */
namespace Common.MethodUC
{
    public class InsConfig : mPart
    {
        public override void Read(System.IO.BinaryReader br)
        {
            base.Read(br);
            br.ReadInt32();     //ver
        }

        public override void Write(System.IO.BinaryWriter bw)
        {
            base.Write(bw);
            bw.Write(0);    //ver
        }
    }
}
