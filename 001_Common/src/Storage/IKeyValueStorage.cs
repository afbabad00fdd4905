namespace Common.Storage
{
    /// <summary>Keeps values of any type under string keys.</summary>
    public interface IKeyValueStorage
    {
        T GetValue<T>(string key, T defaultValue = default(T));
        void SetValue<T>(string key, T value);
    }
}
