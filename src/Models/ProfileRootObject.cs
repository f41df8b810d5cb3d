/*
 * Deserialization target for a profile response: its SystemInfo, SecureInfo and UserInfo blocks.
 */
using Newtonsoft.Json;

namespace GalviZa.Models
{
	public class ProfileRootObject
	{

        public ProfileRootObject() { }
        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public UserInfo UserInfo { get; set; }
    }
}
