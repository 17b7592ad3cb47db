using Welririx.Core.Business;

namespace Welririx.Billing {
    public interface IAccount : IBusinessComponent {
        int AccountKey { get; set; }
    }

    /// <summary>
    ///     An account, one row of the Account table.
    /// </summary>
    public class Account : BusinessComponent, IAccount {
        public int AccountKey { get; set; }

        public override int Key {
            get { return AccountKey; }
            set { AccountKey = value; }
        }
    }
}
