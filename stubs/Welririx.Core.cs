// Stands in for the Welririx framework: the Result that every step returns.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welririx.Core {
    public enum ResultSeverity { Success, Error }

    public class Result {
        private readonly List<KeyValuePair<ResultSeverity, string>> m_Messages = new List<KeyValuePair<ResultSeverity, string>>();

        private Result() {}

        public Result(object source, int code, ResultSeverity severity, string message) {
            m_Messages.Add(new KeyValuePair<ResultSeverity, string>(severity, message));
        }

        public static Result Success {
            get { return new Result(); }
        }

        public bool IsSuccess {
            get { return m_Messages.All(m => m.Key != ResultSeverity.Error); }
        }

        public static Result operator +(Result left, Result right) {
            var rslt_Sum = new Result();
            rslt_Sum.m_Messages.AddRange(left.m_Messages);
            rslt_Sum.m_Messages.AddRange(right.m_Messages);
            return rslt_Sum;
        }

        public override string ToString() {
            return string.Join(Environment.NewLine, m_Messages.Select(m => m.Value));
        }
    }
}
