/*
 * Holds SystemInfo, SecureInfo and Result, the same three parts as the other trace response
 * classes.
 */
namespace GalviZa.Models
{
   
    public class TinyTraceRootObject
    {
        public TinyTraceRootObject()
        {
           
        }
        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public Result Result { get; set; }
    }
}
