/*
 * Describes one named parameter passed to a function call, with its data direction and value. The
 * static helpers fix the direction.
 */
using System.Data;

namespace Common.Commands
{
    public class FunctionParameter
    {
        public FunctionParameter(ParameterDirection direction, string name, object value)
        {
            Direction = direction;
            Name = name;
            Value = value;
        }

        public ParameterDirection Direction { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }

        public static FunctionParameter Input(string name, object value)
        {
            return new FunctionParameter(ParameterDirection.Input, name, value);
        }

        public static FunctionParameter InputOutput(string name, object value)
        {
            return new FunctionParameter(ParameterDirection.InputOutput, name, value);
        }

        /// <summary>
        /// An output parameter starts with a null Value, since its value comes back from the call.
        /// </summary>
        public static FunctionParameter Output(string name)
        {
            return new FunctionParameter(ParameterDirection.Output, name, null);
        }
    }
}
