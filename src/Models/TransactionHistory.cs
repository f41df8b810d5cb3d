/*
 * One transaction-history row, shown by TransactionHistoryItemViewCell; amount, date and paid
 * values all stay strings, so nothing here parses, validates or formats them before display.
 */
using Newtonsoft.Json;

namespace GalviZa.Models
{
	public class TransactionHistory
	{
        public TransactionHistory() { }
        public string ctransaction_id { get; set; }
		public string ctransaction_date { get; set; }
		public string ctransaction_user { get; set; }
		public string ctransaction_type { get; set; }
		public string ctransaction_amount { get; set; }
		public string ctransaction_application { get; set; }
		public string ctransaction_comment { get; set; }
		public string ctransaction_paid { get; set; }
	}
}
