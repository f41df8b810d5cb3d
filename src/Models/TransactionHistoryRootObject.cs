/*
 * Transaction-history response shape: status and security blocks plus the TransactionHistory rows
 * for the item cell.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalviZa.Models
{
	public class TransactionHistoryRootObject
	{
        public TransactionHistoryRootObject() {}
		public SystemInfo SystemInfo { get; set; }
		public SecureInfo SecureInfo { get; set; }
		public List<TransactionHistory> TransactionHistory { get; set; }
	}
	
}
