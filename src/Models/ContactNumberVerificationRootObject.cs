/*
 * Contact number trace response; its view model reads SystemInfo.status, SystemInfo.message and
 * Result.pdf from it.
 */
namespace GalviZa.Models
{
   
    public class ContactNumberVerificationRootObject
    {
        public ContactNumberVerificationRootObject()
        {
           
        }
        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public Result Result { get; set; }
    }
}
