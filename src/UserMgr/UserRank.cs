/*
 * Fixed user ranks: the administrator, the assistant administrator and the guest. Positive
 * ranks are ordinary users, higher ranks holding more rights.
 */
namespace Common
{
    public static class UserRank
    {
        public const int admin = -1;
        public const int assist = -2;
        public const int guest = 0;
    }
}
