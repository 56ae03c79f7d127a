/*
 * Produces uppercase hexadecimal MD5 checksums, either step by step from blocks fed to one
 * instance or in one pass from a file or a byte array. An instance takes blocks through AddBlock,
 * then GetChecksum finishes the hash and resets the instance so it can be reused.
 */
namespace FenveTor.ExplorerServer.Data.Supports {
  using System.IO;
  using System.Security.Cryptography;
  using System.Text;

  public class MD5BasedCheckSumHelper {
    private MD5 md5 = new MD5CryptoServiceProvider();

    public MD5BasedCheckSumHelper() {
      this.md5 = new MD5CryptoServiceProvider();
    }

    public void Clear() {
      this.md5 = new MD5CryptoServiceProvider();
    }

    public void AddBlock(byte[] data, int length) {
      // Only the first length bytes are hashed, starting at index zero.
      this.md5.TransformBlock(data, 0, length, data, 0); //no need for output, last param.
    }

    public string GetChecksum() {
      //finish!
      var lastdata = new byte[0];
      // An empty final block closes the calculation so that Hash becomes readable.
      this.md5.TransformFinalBlock(lastdata, 0, 0); //finishing step. just to close calculation!
      var result = ComputeHashResult(this.md5.Hash);
      this.Clear(); //clear for reusability!
      return result;
    }

    public static string GetChecksum(string fileName) {
      byte[] buffer = null;
      MD5 _md5 = new MD5CryptoServiceProvider();
      using (var _f = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
        buffer = _md5.ComputeHash(_f);
      }

      return ComputeHashResult(buffer);
    }

    public static string GetChecksum(byte[] data, int size) {
      MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
      var hashResult = md5Provider.ComputeHash(data, 0, size);
      return ComputeHashResult(hashResult);
    }

    private static string ComputeHashResult(byte[] result) {
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < result.Length; i++) {
        // "X2" gives two uppercase digits per byte; for example, 10 becomes "0A", so 16 bytes give
        // 32 characters.
        sb.Append(result[i].ToString("X2"));
      }

      return sb.ToString();
    }
  }
}
