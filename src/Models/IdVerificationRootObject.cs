/*
 * Holds the reply that the id verification request is deserialized into: a status block, a key
 * block and a result whose pdf field is a string.
 */
namespace GalviZa.Models
{
    public class Result
    {
        public Result()
        {
        }

        public string pdf { get; set; }
    }

    public class IdVerificationRootObject
    {
        public IdVerificationRootObject()
        {
        }

        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public Result Result { get; set; }
    }
}
