// Stands in for the Welririx framework: the base interfaces of logs and employees.
using System;
using Welririx.Core.Business;

namespace Welririx.Core.Base {
    public interface ILogBase {
        IBusinessComponent Account { get; set; }
        object EnteredBy { get; set; }
        DateTime LogFromDate { get; set; }
    }

    public interface IEmployeeBase {
        string EmployeeID { get; }
    }
}
