/*
 * Runs the given action each time Dispose is called.
 */
using System;

namespace Common.ViewModels
{
  #nullable enable

  internal class DisposableAction : IDisposable
  {
    private Action? _disposableAction;

    public DisposableAction(Action disposableAction) => _disposableAction = disposableAction;

    public void Dispose() => _disposableAction?.Invoke();
  }
}
