/*
 * Wraps a sequence of commands, either untyped or typed, and hands it out as an object array.
 * GetCommands re-enumerates Commands on each call.
 */
using System.Linq;
using Common.Threading.Tasks;

namespace Common.Commands
{
	public class BulkCommand : IBulkCommand
	{
		public System.Collections.IEnumerable Commands { get; set; }
		public object[] GetCommands() => this.Commands.Cast<object>().ToArray();
	}
	public class BulkCommand<T> : IBulkCommand
	{
		public System.Collections.Generic.IEnumerable<T> Commands { get; set; }
		public object[] GetCommands() => this.Commands.Cast<object>().ToArray();
	}
}
