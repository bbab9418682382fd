using System;
using BririTor.Common.I18N;
using BririTor.Common.Utility;

namespace BririTor.Common.Example
{
    /// <summary>
    /// Uses the library as a host does: reads a label by its key, then encrypts a password with a
    /// key string and decrypts it back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: mono BririTor.Common.Example.exe LABELKEY PASSWORD KEYSTRING");
                return 2;
            }

            Console.WriteLine("label {0}: {1}", args[0], UILabelResource.GetValue(args[0]));

            string cipher = Arithmetic.Encrypt(args[1], args[2]);
            Console.WriteLine("encrypted: {0}", cipher);
            Console.WriteLine("decrypted: {0}", Arithmetic.Decrypt(cipher, args[2]));
            return 0;
        }
    }
}
