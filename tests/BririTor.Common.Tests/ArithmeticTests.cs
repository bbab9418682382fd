/*
 * Checks Arithmetic's round trip: text becomes upper-case hex and decrypts back unchanged. The
 * two-argument form takes its key from the last six characters of the key string, or uses a fixed
 * key when there are fewer than six.
 */
using BririTor.Common.Utility;
using Xunit;

namespace BririTor.Common.Tests
{
    public class ArithmeticTests
    {
        [Fact]
        public void TextEncryptsToUpperCaseHexAndDecryptsBack()
        {
            string cipher = Arithmetic.Encrypt("pässword", "12345678", "abcdefgh");

            Assert.Matches("^([0-9A-F]{2})+$", cipher);
            Assert.Equal("pässword", Arithmetic.Decrypt(cipher, "12345678", "abcdefgh"));
        }

        [Fact]
        public void KeyStringGivesTheKeyOfItsLastSixCharacters()
        {
            // The key string "server-654321" gives the key "654321bc", so another key string that
            // ends in 654321 decrypts the same cipher.
            string cipher = Arithmetic.Encrypt("secret", "server-654321");

            Assert.Equal(Arithmetic.Encrypt("secret", "654321bc", "IV--HERE"), cipher);
            Assert.Equal("secret", Arithmetic.Decrypt(cipher, "other-654321"));
        }

        [Fact]
        public void KeyStringShorterThanSixCharactersFallsBackToTheDefaultKey()
        {
            string cipher = Arithmetic.Encrypt("secret", "abc");

            Assert.Equal(Arithmetic.Encrypt("secret", "KEY-HERE", "IV--HERE"), cipher);
            Assert.Equal("secret", Arithmetic.Decrypt(cipher, "xy"));
        }

        [Fact]
        public void TextThatCannotBeDecryptedComesBackUnchanged()
        {
            // Input that is not hex comes back as it was given, with no exception.
            Assert.Equal("not hex", Arithmetic.Decrypt("not hex", "server-654321"));
        }
    }
}
