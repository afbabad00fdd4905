/*
 * Holds counts and a result value from a function call.
 */
namespace Common.Commands
{
    public class FunctionResult
    {
        public int Affected { get; set; }
        public object Result { get; set; }
        public int Returned { get; set; }
    }
}
