/*
 * A billing account component whose inherited Key property reads and writes AccountKey, so the two
 * always hold the same number.
 */
using Welririx.Core.Business;

namespace Welririx.Billing {
    public interface IAccount : IBusinessComponent {
        int AccountKey { get; set; }
    }

    public class Account : BusinessComponent, IAccount {
        public int AccountKey { get; set; }

        public override int Key {
            get { return AccountKey; }
            set { AccountKey = value; }
        }
    }
}
