// Stands in for the Welririx framework: exceptions turned into error Results.
using System;

namespace Welririx.Core.Exceptions {
    public static class ExceptionManager {
        public static Result Publish(object source, Exception exception) {
            return new Result(source, 0, ResultSeverity.Error, exception.Message);
        }
    }
}
