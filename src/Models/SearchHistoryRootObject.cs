/*
 * Deserialization target for a search-history response: status and security blocks plus the list
 * of SearchHistory entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace GalviZa.Models
{
	public class SearchHistoryRootObject
	{
        public SearchHistoryRootObject() { }
        public SystemInfo SystemInfo { get; set; }
		public SecureInfo SecureInfo { get; set; }
		public List<SearchHistory> SearchHistory { get; set; }
	}
}
