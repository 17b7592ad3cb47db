// Stands in for the Welririx framework: the Result that every step returns.
using System;
using System.Collections.Generic;

namespace Welririx.Core {
    public enum ResultSeverity { Success, Error }

    public class Result {
        private readonly List<string> m_Messages = new List<string>();
        private bool m_Failed;

        private Result() {}

        public Result(object source, int code, ResultSeverity severity, string message) {
            m_Messages.Add(message);
            m_Failed = severity == ResultSeverity.Error;
        }

        public static Result Success {
            get { return new Result(); }
        }

        public bool IsSuccess {
            get { return !m_Failed; }
        }

        public static Result operator +(Result left, Result right) {
            var rslt_Sum = new Result { m_Failed = left.m_Failed || right.m_Failed };
            rslt_Sum.m_Messages.AddRange(left.m_Messages);
            rslt_Sum.m_Messages.AddRange(right.m_Messages);
            return rslt_Sum;
        }

        public override string ToString() {
            return string.Join(Environment.NewLine, m_Messages);
        }
    }
}
