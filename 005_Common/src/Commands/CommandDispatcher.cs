/*
 * Keeps the old dispatcher name as a sealed, obsolete alias of
 * DependencyResolverCommandDispatcher.
 */
using System;

namespace Common.Commands
{
	[Obsolete("please use DependencyResolverCommandDispatcher instead")]
	public sealed class CommandDispatcher : DependencyResolverCommandDispatcher
	{
	}
}
