/*
 * One statement row; total is recomputed from its string fields on every read.
 */
using System;
namespace GalviZa
{
	public class Statement
	{
        public Statement() { }

        static readonly decimal PRICE = 1.14m;

        public string ctransaction_application { get; set; }
		public string ctransaction_amount { get; set; }
		public string count { get; set; }

        public decimal total
        {
            get
            {
                // Example: count "3" and amount "2" give 6.84; null or non-numeric text makes
                // Int32.Parse throw.
                return Int32.Parse(count) * Int32.Parse(ctransaction_amount) * PRICE;
            }
        }
    }
}
