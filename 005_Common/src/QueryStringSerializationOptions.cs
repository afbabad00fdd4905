/*
 * Settings for ToQueryString. By default, any property with an attribute whose assembly-qualified
 * name contains "Ignore" is left out; both ignore lists accept * and ? wildcards.
 */
namespace Common
{
    using System;
    using System.Collections.Generic;

    public class QueryStringSerializationOptions
    {
        public Func<string, string> OnKey { get; set; }

        public Func<object, string> OnValue { get; set; }

        public IList<string> AttributesToIgnore { get; set; } = new List<string>(new[] { "*Ignore*" });

        public IList<string> PropertiesToIgnore { get; set; } = new List<string>();

        public string Separator { get; set; } = ",";
    }
}
