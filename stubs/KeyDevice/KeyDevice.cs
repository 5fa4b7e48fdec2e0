/*
 * Stand-in for the USB licence key device that U2000.gbl asks (HasDog, CHECK, General,
 * ETWriteFreq60, ETRetMake, SoftCode). The device is hardware that these machines lack, so this
 * stand-in always answers that no key is plugged in: every check refuses and nothing is written
 * to or read from a key. It is compiled into U2000 (see U2000/U2000.csproj).
 */
namespace U2000
{
    internal static class KeyDevice
    {
        /// <summary>No key device is attached.</summary>
        public static bool Present { get { return false; } }

        /// <summary>The key would confirm the given names; without a key nothing is confirmed.</summary>
        public static bool Check(string[] names) { return false; }

        /// <summary>Edition flag stored in the key; absent without a key.</summary>
        public static bool General { get { return false; } }

        /// <summary>Product code stored in the key; none without a key.</summary>
        public static string SoftCode { get { return null; } }

        /// <summary>Records the sampling rate in the key; fails without a key.</summary>
        public static bool WriteFreq60(float freq60) { return false; }

        /// <summary>Signs a hash with the key; no signature without a key.</summary>
        public static string RetMake(string md5) { return null; }
    }
}
