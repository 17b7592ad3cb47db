// Stands in for the Welririx framework: sign-in, the user being web.config's EmployeeID.
using System.Configuration;
using Welririx.Core.Base;

namespace Welririx.Core.AccessControl {
    public class Employee : IEmployeeBase {
        public string EmployeeID { get; set; }
    }

    public class User {
        public static User Current {
            get { return new User { Employee = new Employee { EmployeeID = ConfigurationManager.AppSettings["EmployeeID"] } }; }
        }

        public Employee Employee { get; private set; }
    }
}
