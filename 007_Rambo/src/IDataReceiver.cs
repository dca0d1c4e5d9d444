/// <summary>
/// Write-only data sink; in makes it contravariant, so more general receivers fit.
/// </summary>
public interface IDataReceiver<in TData>
{
    TData Data { set; }
}
