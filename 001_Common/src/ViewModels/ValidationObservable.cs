namespace Common.ViewModels
{
    /// <summary>The observable base of view models that validation results are shown for.</summary>
    public abstract class ValidationObservable : Observable
    {
    }
}
