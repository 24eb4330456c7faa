/*
 * Changes the saved gold or cash by a signed amount, starting from the value read with its
 * default; a negative amount spends.
 */
using UnityEngine;

public static class ServerPreference
{
    public static void AddGold(int n) { PlayerPrefs.SetInt(Constants.GoldKey, Constants.getPlayerCoins() + n); }
    public static void AddCash(int n) { PlayerPrefs.SetInt(Constants.CashKey, Constants.getPlayerCash() + n); }
}
