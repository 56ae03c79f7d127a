/*
 * Checks that CryptoUtil.Encrypt output differs from its input and that Decrypt restores it,
 * non-ASCII letters included. Both methods turn null or empty input into an empty string.
 */
using FenveTor.EnterpriseService.Contracts;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    public class CryptoUtilTests
    {
        [Fact]
        public void EncryptedTextDecryptsToTheOriginal()
        {
            string secure = CryptoUtil.Encrypt("s3cret pässword");

            Assert.NotEqual("s3cret pässword", secure);
            Assert.Equal("s3cret pässword", CryptoUtil.Decrypt(secure));
        }

        [Fact]
        public void EmptyTextStaysEmpty()
        {
            Assert.Equal(string.Empty, CryptoUtil.Encrypt(null));
            Assert.Equal(string.Empty, CryptoUtil.Decrypt(string.Empty));
        }
    }
}
