/*
 * One loaded instrument plug-in: the file name of its DLL and the product it created.
 */
namespace Common.ICtrls
{
    public class ComProtocol
    {
        public string dllName;
        public IProduct product;

        public ComProtocol(string dllName, IProduct product)
        {
            this.dllName = dllName;
            this.product = product;
        }
    }
}
