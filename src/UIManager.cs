/// <summary>
/// EditingHandler ignores input until isLoadingCompleted is set.
/// </summary>
public class UIManager : SellaBex.UnityPersistentSingleton<UIManager>
{
    public bool isLoadingCompleted;

    void Start()
    {
        isLoadingCompleted = true;
    }
}
