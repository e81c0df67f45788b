/// <summary>
/// The sale offer, holding its InappButtons.
/// </summary>
public class DialogSaleItem : Singleton<DialogSaleItem>
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
