/*
 * Sends each command to one of two dispatchers, chosen by a caller-supplied async predicate
 * evaluated on that command. True selects the first dispatcher and false selects the second. The
 * synchronous overloads block on the predicate through AsyncHelper.RunSynchronously, and the async
 * overloads await it. Either way the predicate runs once per dispatch, before the chosen
 * dispatcher is called. The callback and both dispatchers are stored as given in the constructor.
 */
using System;
using System.Threading.Tasks;
using Common.Threading.Tasks;

namespace Common.Commands
{
	public class ConditionalCommandDispatcher : ICommandDispatcher
	{
		private readonly ICommandDispatcher _falseDispatcher;
		private readonly ICommandDispatcher _trueDispatcher;
		private readonly Func<object, Task<bool>> _conditionCallBack;

		public ConditionalCommandDispatcher(Func<object, Task<bool>> conditionCallBack, ICommandDispatcher trueDispatcher, ICommandDispatcher falseDispatcher)
		{
			_conditionCallBack = conditionCallBack;
			_trueDispatcher = trueDispatcher;
			_falseDispatcher = falseDispatcher;
		}
		/// <summary>
		/// The command is passed as object, so a single predicate can inspect any command type.
		/// </summary>
		private Task<bool> ConditionMet<TCommand>(TCommand command) => _conditionCallBack(command);

		public ICommandResponse Dispatch<T>(T command)
			=> AsyncHelper.RunSynchronously(() => this.ConditionMet(command))
			? _trueDispatcher.Dispatch(command)
			: _falseDispatcher.Dispatch(command);

		public async Task<ICommandResponse> DispatchAsync<T>(T command)
			=> await this.ConditionMet(command)
			? await _trueDispatcher.DispatchAsync(command)
			: await _falseDispatcher.DispatchAsync(command);

		public ICommandResponse<TResponse> Dispatch<T, TResponse>(T command)
			=> AsyncHelper.RunSynchronously(() => this.ConditionMet(command))
			? _trueDispatcher.Dispatch<T, TResponse>(command)
			: _falseDispatcher.Dispatch<T, TResponse>(command);

		public async Task<ICommandResponse<TResponse>> DispatchAsync<T, TResponse>(T command)
			=> await this.ConditionMet(command)
			? await _trueDispatcher.DispatchAsync<T, TResponse>(command)
			: await _falseDispatcher.DispatchAsync<T, TResponse>(command);
	}
}
