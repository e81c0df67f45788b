/*
 * Backs a store button: on start it picks which product id to sell and what price label to show,
 * and on click it runs a purchase through InAppManager and grants the goods. The coin field does
 * double duty: values 1 to 14 select fixed bundles of items, ship unlocks or ship counts, while
 * any other value is a plain gold amount. Start may rewrite sku with a sale suffix, so purchases
 * placed afterwards use the sale product.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class InappButton : MonoBehaviour
{
    /// <summary>
    /// Store product id; Start appends "sale" when this button's sale is active.
    /// </summary>
    public string sku;
    /// <summary>
    /// Both a bundle code and a gold amount; see the switch in ClickBuy.
    /// </summary>
    public int coin;
    private Vector3 saveScale;

    /// <summary>
    /// Fallback label used when the store returns no price for sku.
    /// </summary>
    public string priceText;
    public TextMesh coinText;

    /// <summary>
    /// Fallback label for the sale product when the store has no price for it.
    /// </summary>
    public string priceSale;
    public GameObject saleactive;

    #region Unity methods.

    private void Start()
    {
        saveScale = transform.localScale;
        // The sale applies when the stored ItemSale value equals coin minus 6, e.g. coin 10
        // matches ItemSale 4; as GetInt defaults to 0, coin 6 matches when ItemSale was never
        // stored.
        if (PlayerPrefs.GetInt("ItemSale") == coin - 6 && saleactive != null)
        {
            saleactive.SetActive(true);
            if (InAppManager.Instance.GetPrice(sku) != null)
            {
                // The overlay shows the price of the regular product, read before the suffix is
                // added.
                saleactive.GetComponentInChildren<TextMesh>().text = InAppManager.Instance.GetPrice(sku);
            }

            // From here on, both the label below and any purchase use the sale product id.
            sku = sku + "sale";
            if (InAppManager.Instance.GetPrice(sku) == null)
            {
                coinText.text = priceSale;
            }
            else
            {
                coinText.text = InAppManager.Instance.GetPrice(sku);
            }
        }

        else if (InAppManager.Instance.GetPrice(sku) == null)
        {
            coinText.text = priceText;
        }
        else
        {
            coinText.text = InAppManager.Instance.GetPrice(sku);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnMouseEnter()
    {
    }

    public void OnMouseExit()
    {
    }

    public void OnMouseUpAsButton()
    {
        ClickBuy();
    }

    #endregion

    /// <summary>
    /// Only index 1 is handled, granting 10 power on success; other indexes do nothing.
    /// </summary>
    private void BuyItem(int index)
    {
        switch (index)
        {
            case 1:
                InAppManager.Instance.PurchaseProduct(sku,
                    (PurchaseCallBack shop) =>
                    {
                        if (shop.success)
                        {
                            ItemManager.numPower += 10;
                            ItemManager.Instance.UpdateNumPower();
                        }
                        else
                        {
                            DialogConfirm.Instance.Show(EncryptManager.decode("Mw4UQwYGHUMtBAdCUg=="),
                                null, null);
                        }
                    }
                    );
                break;
        }
    }

    private void ClickBuy()
    {
        InAppManager.Instance.PurchaseProduct(sku, (PurchaseCallBack shop) =>
        {
            // These checkout parameters are logged inside the callback, so the event fires whether
            // or not the purchase succeeded.
            var parameters = new Dictionary<string, object>();
            const string contentIDParamName = "fb_content_id";
            parameters[contentIDParamName] = sku;
            const string numItemsParamName = "fb_num_items";
            parameters[numItemsParamName] = coin;
            SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_initiated_checkout", coin, parameters);
            // Closes the sale dialog only when this button sits under one, via the dialog's
            // singleton rather than the found component.
            DialogSaleItem dialog = GetComponentInParent<DialogSaleItem>();
            if (dialog != null)
            {
                DialogSaleItem.Instance.Hide();
            }
            if (shop.success)
            {
                switch (coin)
                {
                    case 1:
                        ItemManager.numPower += 10;
                        ItemManager.Instance.UpdateNumPower();
                        break;
                    case 2:
                        ItemManager.numSuper += 10;
                        ItemManager.Instance.UpdateNumSuper();
                        break;
                    case 3:
                        ItemManager.numLife += 10;
                        ItemManager.Instance.UpdateNumLife();
                        break;
                    case 4:
                        ItemManager.numBoom += 10;
                        ItemManager.Instance.UpdateNumBoom();
                        break;
                    case 5:
                        ItemManager.numShield += 10;
                        ItemManager.Instance.UpdateNumShield();
                        break;
                    case 6:
                        // Code 6 unlocks ships 4 to 7 by storing 1 under each SpaceShip key.
                        PlayerPrefs.SetInt("SpaceShip" + 4, 1);
                        PlayerPrefs.SetInt("SpaceShip" + 5, 1);
                        PlayerPrefs.SetInt("SpaceShip" + 6, 1);
                        PlayerPrefs.SetInt("SpaceShip" + 7, 1);
                        break;
                    case 7:
                        ItemManager.numPower += 10;
                        ItemManager.Instance.UpdateNumPower();
                        ItemManager.numSuper += 10;
                        ItemManager.Instance.UpdateNumSuper();
                        ItemManager.numLife += 10;
                        ItemManager.Instance.UpdateNumLife();
                        ItemManager.numBoom += 10;
                        ItemManager.Instance.UpdateNumBoom();
                        ItemManager.numShield += 10;
                        ItemManager.Instance.UpdateNumShield();
                        break;
                    case 8:
                        // Code 8 unlocks ship 7 and adds 10 to numBoom and numShield plus 100000
                        // gold.
                        PlayerPrefs.SetInt("SpaceShip" + 7, 1);
                    
                        ItemManager.numBoom += 10;
                        ItemManager.Instance.UpdateNumBoom();
                        ItemManager.numShield += 10;
                        ItemManager.Instance.UpdateNumShield();
                        GoldInapp.Instance.UpdateGold(100000);
                        break;
                    case 9:
                        ItemManager.numPower += 5;
                        ItemManager.Instance.UpdateNumPower();
                        ItemManager.numSuper += 5;
                        ItemManager.Instance.UpdateNumSuper();
                        ItemManager.numLife += 5;
                        ItemManager.Instance.UpdateNumLife();
                        GoldInapp.Instance.UpdateGold(10000);
                        break;
                    case 10:
                        // Code 10 adds 3 to each stored NumSpaceship count for ships 4 to 7, e.g.
                        // a count of 2 becomes 5.
                        PlayerPrefs.SetInt("NumSpaceship" + 5,
                            PlayerPrefs.GetInt("NumSpaceship" + 5, 0) + 3);
                        PlayerPrefs.SetInt("NumSpaceship" + 4,
                            PlayerPrefs.GetInt("NumSpaceship" + 4, 0) + 3);
                        PlayerPrefs.SetInt("NumSpaceship" + 6,
                            PlayerPrefs.GetInt("NumSpaceship" + 6, 0) + 3);
                        PlayerPrefs.SetInt("NumSpaceship" + 7,
                            PlayerPrefs.GetInt("NumSpaceship" + 7, 0) + 3);
                        break;

                    case 11:
                        PlayerPrefs.SetInt("SpaceShip" + 5, 1);
                        break;
                    case 12:
                        PlayerPrefs.SetInt("SpaceShip" + 4, 1);
                        break;
                    case 13:
                        PlayerPrefs.SetInt("SpaceShip" + 6, 1);
                        break;
                    case 14:
                        PlayerPrefs.SetInt("SpaceShip" + 7, 1);
                        break;
                    default:
                        // Any other coin is a gold amount, e.g. 5000 adds 5000 gold and rolls the
                        // counter.
                        GoldInapp.Instance.UpdateGold(coin);
                        break;
                }

                DialogConfirm.Instance.Show(EncryptManager.decode("Mw4UQwYGHUM4EA1NFhscTg=="), null, null);
                // Stores 1 under a fixed flag key after every successful purchase.
                PlayerPrefs.SetInt(EncryptManager.decode("MQoAQRUNKAcY"), 1);

                var purchaseParams = new Dictionary<string, object>();
                purchaseParams["fb_num_items"] = coin;
                purchaseParams["fb_content_type"] = sku;
                // Logs the purchase with coin as the amount, so bundle codes are logged as their
                // small code values.
                FB.LogPurchase(coin, sku, purchaseParams);
            }
            else
            {
                // On failure only a message dialog is shown and nothing is granted.
                DialogConfirm.Instance.Show(EncryptManager.decode("Mw4UQwYGHUMtBAdCUg=="),
                    null, null);
            }
        });
    }
}
