/*
 * One search-history record; every field stays a string, matched by name when Newtonsoft.Json
 * deserializes it.
 */
using Newtonsoft.Json;

namespace GalviZa.Models
{
	public class SearchHistory
	{
        public SearchHistory() { }
        public string id { get; set; }
		public string user_id { get; set; }
		public string date_time { get; set; }
		public string search_type { get; set; }
		public string search_parameter { get; set; }
		public string document_name { get; set; }
		public string log_id { get; set; }
	}

}
