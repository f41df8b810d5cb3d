/*
 * Groups a consumer trace response into SystemInfo, SecureInfo and Result parts, each set after
 * construction.
 */
namespace GalviZa.Models
{
    public class ConsumerTraceRootObject
    {
        public ConsumerTraceRootObject()
        {
            
        } 
        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public Result Result { get; set; }
    }
}
