/*
 * Groups a super trace response into SystemInfo, SecureInfo and Result parts, all set after
 * construction.
 */
namespace GalviZa.Models
{
   
    public class SuperTraceRootObject
    {
        public SuperTraceRootObject()
        { 
                      
        }
        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public Result Result { get; set; }
    }
}
