/*
 * Store logic: keeps the selected gun as a zero-based counter, and each stat upgrade costs 100
 * cash, raises that gun's saved stat level and queues the change for the server. Without enough
 * cash it asks the menu to open the cash purchase screen instead.
 */
using UnityEngine;

public class NewStoreScript : MonoBehaviour
{
    private const int UpgradeCost = 100;

    public int gunMoveCounter;
    public GameObject upgradeButtons;
    public ItemUpgradePanel upgradePanel;

    public void ChangeGun(int gun)
    {
        gunMoveCounter = gun - 1;
    }

    void Rifle1() { ChangeGun(1); }
    void Rifle2() { ChangeGun(2); }
    void Rifle3() { ChangeGun(3); }
    void Rifle4() { ChangeGun(4); }

    public void resetUpgradeButtonsPanel()
    {
        upgradeButtons.SetActive(false);
    }

    void OnSelectedGunUpgrade()
    {
        ChangeGun(PreferenceManager.getSelectedGun());
        upgradeButtons.SetActive(true);
    }

    void upgradeDamage() { Upgrade("Damage"); }
    void upgradeStability() { Upgrade("Stability"); }
    void upgradeZoom() { Upgrade("Zoom"); }
    void upgradeClipSize() { Upgrade("ClipSize"); }

    private void Upgrade(string stat)
    {
        if (Constants.getPlayerCash() < UpgradeCost)
        {
            ShowInAppPanel(false);
            return;
        }
        int gun = gunMoveCounter + 1;
        // Gun 2 with Zoom uses the key "Gun2Zoom"; an unset key reads 0, so the first upgrade
        // stores level 1.
        string key = "Gun" + gun + stat;
        int level = PlayerPrefs.GetInt(key) + 1;
        PlayerPrefs.SetInt(key, level);
        // Cash is taken from the saved amount at once, before the server hears of the upgrade, and
        // the menu's reloadCash is then called.
        ServerPreference.AddCash(-UpgradeCost);
        upgradePanel.AddUpgrade(gun, stat, level);
        FindObjectOfType<MainMenu>().reloadCash();
    }

    public void ShowInAppPanel(bool coins)
    {
        // CashSelected is true when cash is wanted and false when coins are wanted.
        Constants.CashSelected = !coins;
        FindObjectOfType<MainMenu>().SendMessage(coins ? "OnAdCoinsPressed" : "OnAdCashPressed");
    }
}
