/*
 * Computes a hash of each file's bytes as lowercase hex and stores it in the file's Result. When
 * text is present, it first walks the lines so the line statistics still get recorded.
 */
using System;
using System.Linq;
using System.Text;
using AlnoRio.data;
using System.Security.Cryptography;

namespace AlnoRio.grep {
    /// <summary>
    /// ハッシュ
    /// </summary>
    internal class HashInspect : GrepBase {
        private HashAlgorithm hash;

        internal HashInspect(string hashname) {
            // The algorithm is chosen by name through HashAlgorithm.Create; the base's
            // parameterless constructor builds no regex.
            hash = HashAlgorithm.Create(hashname);
        }

        protected override void grepMain() {
            if(text != null) {
                while(nextPos < textsize) {
                    detectLine();
                }
            }
            try {
                byte[] hashKey;
                using(var stream = file.FileInfo.Open(System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                    hashKey = hash.ComputeHash(stream);
                }
                StringBuilder sb = new StringBuilder();
                foreach(byte v in hashKey) {
                    // Each byte becomes two lowercase hex digits, for example 10 becomes "0a".
                    sb.Append(v.ToString("x2"));
                }
                file.Result = sb.ToString();
            } catch(Exception ex) {
                // On failure, Result holds an error text and an error match carrying the exception
                // message is added.
                file.Result = "算出エラー";
                var er = new FoundMatch(file, -1, 0, -1, 0, ex.Message,"-","算出エラー");
                file.Matches.Add(er);
            }
        }

    }
}
