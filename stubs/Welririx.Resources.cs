// Stands in for the Welririx framework: the texts of its own messages.
namespace Welririx.Resources {
    public static class Messages {
        public const string MustBeFilled = "{0} must be filled in.";
        public const string NotValid = "{0} is not a valid value.";
        public const string NotFound = "{0} {1} was not found.";
        public const string NoTransaction = "There is no transaction {0}.";
        public const string TransactionOpen = "Transaction {0} is already open.";
    }
}
