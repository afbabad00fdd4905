/*
 * Stores a path and a value and recomputes a hash string on every set of the value, so hashes can
 * be compared to notice changes in content.
 */
namespace Common.ViewModels
{
  using Cryptography;
  using System.Collections;

  #nullable enable

  internal class ObservableDetail
  {
    private object? _currentValue;
    public string? Path { get; }
    public object? CurrentValue
    {
      get => _currentValue;

      set
      {
        _currentValue = value;
        Hash = string.Empty;
        // Any IList is copied into an ArrayList first, so every list type is hashed as an
        // ArrayList holding the same elements.
        if (_currentValue is IList enumerable)
        {
          Hash = new ArrayList(enumerable).GetMD5Hash();
        }
        else
        {
          Hash = _currentValue.GetMD5Hash();
        }

      }
    }
    public string? Hash { get; private set; }
    public ObservableDetail(string? path, object? value)
    {
      Path = path;
      CurrentValue = value;
    }
  }
}
