/*
 * Disposes a group of IDisposable objects through one Dispose call, in the order they are
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms.Internals;

namespace Common.ViewModels
{
  #nullable enable

  internal class CompositeDisposable : IDisposable
  {
    private IEnumerable<IDisposable> _disposables;

    #region Constructors

    public CompositeDisposable(IEnumerable<IDisposable> disposables) => _disposables = disposables;

    public CompositeDisposable(params IDisposable[] disposables) => _disposables = disposables;

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Null entries are skipped. A lazy sequence is enumerated here rather than at construction.
    /// Repeat calls dispose everything again.
    /// </summary>
    public void Dispose() => _disposables?.ForEach(x => x?.Dispose());

    #endregion

  }
}
