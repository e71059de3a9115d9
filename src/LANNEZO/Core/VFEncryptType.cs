/*
 * Two shared encodings sit behind IVFEncryptType, and callers choose one through the static None
 * or Cryption fields. Each one's Decrypt undoes its Encrypt. The implementing types are private
 * and nested, so outside code reaches them only through these two fields.
 */
namespace LANNEZO.Core
{
    /// <summary>
    /// The encodings a request or a text can use: None passes text through, Cryption uses
    /// VFEncryptUtil.
    /// </summary>
    public abstract class VFEncryptType : IVFEncryptType
    {
        public static readonly IVFEncryptType None = new NoneType();

        public static readonly IVFEncryptType Cryption = new CryptionType();

        protected VFEncryptType()
        {
        }

        public abstract string Encrypt(string target);

        public abstract string Decrypt(string target);

        private class NoneType : VFEncryptType
        {
            public override string Encrypt(string target)
            {
                return target;
            }

            public override string Decrypt(string target)
            {
                return target;
            }
        }

        private class CryptionType : VFEncryptType
        {
            public override string Encrypt(string target)
            {
                // Null gives null. Otherwise the output is URL-safe Base64 with no '=' padding.
                // Decrypt throws from Convert.FromBase64String when its input is not such text.
                return VFEncryptUtil.Encode(target);
            }

            public override string Decrypt(string target)
            {
                return VFEncryptUtil.Decode(target);
            }
        }
    }
}
