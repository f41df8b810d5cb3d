/*
 * Deserialization target holding only the SystemInfo block of an authentication response.
 */
using Newtonsoft.Json;

namespace GalviZa.Models
{
	public class AuthenticationRootObject
	{
        public AuthenticationRootObject() { }
        public SystemInfo SystemInfo { get; set; }
	}
}
