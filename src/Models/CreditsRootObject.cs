/*
 * Response carrying only SystemInfo, with no secure info or result part.
 */
namespace GalviZa.Models
{
   
    public class CreditsRootObject
    {
        public CreditsRootObject()
        {
           
        }
        public SystemInfo SystemInfo { get; set; }
    }
}
