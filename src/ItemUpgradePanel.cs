/*
 * Queues gun stat upgrades and sends them to the server in one request; only a successful reply
 * removes the sent items, so the others are sent again on the next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemUpgradePanel : MonoBehaviour
{
    private List<object> pending = new List<object>();

    public void AddUpgrade(int gun, string stat, int level)
    {
        pending.Add(new { Gun = gun, Stat = stat, Level = level });
    }

    public void SendItemsUpgradeRequest(Action done)
    {
        if (pending.Count == 0)
        {
            if (done != null) done();
            return;
        }
        // A copy is sent, so upgrades queued while the request is in flight stay queued for the
        // next send.
        List<object> sent = new List<object>(pending);
        ServerCallHandler.SendItemUpgrades(this, sent, (code, msg) =>
        {
            if (code == ServerConstants.ResponceStatusCodes.Success) pending.RemoveAll(sent.Contains);
            if (done != null) done();
        });
    }
}
