/*
 * Base for commands that carry one entity of type T.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.Commands
{
    public abstract class EntityCommand<T>
    {
        public T Entity { get; set; }
    }
}
