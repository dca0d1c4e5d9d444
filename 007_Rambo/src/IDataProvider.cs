/// <summary>
/// Read-only data source; out makes it covariant, so more derived providers fit.
/// </summary>
public interface IDataProvider<out TData>
{
    TData Data { get; }
}
