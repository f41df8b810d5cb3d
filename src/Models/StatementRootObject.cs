/*
 * Statement response shape: status and security blocks plus the Statement rows that
 * StatementViewModel hands to its list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalviZa.Models
{
	public class StatementRootObject
	{
        public StatementRootObject() { }
        public SystemInfo SystemInfo { get; set; }
		public SecureInfo SecureInfo { get; set; }
		public List<Statement> Statement { get; set; }
	}
}
