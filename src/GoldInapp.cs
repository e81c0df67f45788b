/*
 * Keeps the player's gold in PlayerPrefs under a key built by EncryptManager.decode, mirrors it in
 * the static gold field and shows it on a TextMesh. Each write path reloads the stored value, adds
 * the increment and saves it back, so the stored value leads and the field follows.
 */
using UnityEngine;

public class GoldInapp : Singleton<GoldInapp>
{
    #region Public properties.

    [SerializeField]
    public TextMesh txtMesh;

    /// <summary>
    /// Refreshed by each method here; CheckGold reads it without reloading.
    /// </summary>
    public static int gold;

    #endregion

    #region Unity methods.

    // Use this for initialization
    private void Start()
    {
        UpdateTxtGold();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    #endregion

    public void UpdateTxtGold(bool roll = false, int up = 0)
    {
        gold = PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="), 0);
        if (roll)
        {
            // Animates from the old total to the new one over 0.5, e.g. 900 plus 100 rolls 900 to
            // 1000.
            GetComponent<RollNumber>().Roll(gold - up, gold, 0.5f);
        }
        else if (txtMesh != null)
        {
            txtMesh.text = gold + string.Empty;
        }
    }

    public void UpdateGold(int up)
    {
        gold = PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="), 0);
        gold += up;
        PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="), gold);

        UpdateTxtGold(true, up);
    }

    public void ShowGoldUp(int up)
    {
        gold = PlayerPrefs.GetInt(EncryptManager.decode("JAABSg=="), 0);
        gold += up;
        PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="), gold);

        if (GameManager.state == GameManager.State.WinMulti)
        {
            // In WinMulti the shown figure excludes twice ItemManager.goldMulti, though the full
            // up is saved.
            txtMesh.text = (up - ItemManager.goldMulti * 2) + string.Empty;
        }
        else
        {
            txtMesh.text = up + string.Empty;
        }
    }

    public bool CheckGold(int coutCheck)
    {
        if (gold >= coutCheck)
        {
            return true;
        }
        return false;
    }
}
