/*
 * A log entry tied to an account, copied to and from a data row. Read rebuilds Account and
 * EnteredBy as objects that carry only their stored keys, and Write stores those keys back. A null
 * ToDate is written as DBNull.
 */
using System;
using System.Data;
using Welririx.Core.AccessControl;
using Welririx.Core.Base;
using Welririx.Core.Business;

namespace Welririx.Billing {
    public interface ILog : IBusinessComponent {
        int LogKey { get; set; }
    }

    public class Log : BusinessComponent, ILog, ILogBase {
        public int LogKey { get; set; }
        public IBusinessComponent Account { get; set; }
        public object EnteredBy { get; set; }
        public string Type { get; set; }
        public DateTime LogFromDate { get; set; }
        public DateTime? ToDate { get; set; }

        public override int Key {
            get { return LogKey; }
            set { LogKey = value; }
        }

        protected override void Read(DataRow row) {
            Account = new Account { AccountKey = (int) row["AccountKey"] };
            EnteredBy = new Employee { EmployeeID = (string) row["EnteredBy"] };
            Type = (string) row["Type"];
            LogFromDate = (DateTime) row["LogFromDate"];
            // Using "as DateTime?" gives null when the column holds DBNull, so a log with no end
            // date reads back with ToDate null.
            ToDate = row["ToDate"] as DateTime?;
        }

        protected override void Write(DataRow row) {
            // Account must be an IAccount here, or the cast throws. The same goes for EnteredBy
            // and IEmployeeBase below.
            row["AccountKey"] = ((IAccount) Account).AccountKey;
            row["EnteredBy"] = ((IEmployeeBase) EnteredBy).EmployeeID;
            row["Type"] = Type;
            row["LogFromDate"] = LogFromDate;
            row["ToDate"] = (object) ToDate ?? DBNull.Value;
        }
    }
}
