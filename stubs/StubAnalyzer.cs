// Stand-in for the analytics service: every event AnalyzeManager sends is logged with its
// arguments and kept in events, in the order received.
using System.Collections.Generic;
using UnityEngine;

public class StubAnalyzer : Analyzer
{
    public List<string> events = new List<string>();

    void Record(string handler, params object[] args)
    {
        string entry = handler + "(" + string.Join(", ", args) + ")";
        events.Add(entry);
        Debug.Log("Analytics " + entry);
    }

    public override void Init()
    {
        Record("Init");
    }

    public override void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Record("OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public override void OnChargeSuccess(string orderId)
    {
        Record("OnChargeSuccess", orderId);
    }

    public override void OnReward(double virtualCurrencyAmount, RewardReason reason, string unit = "")
    {
        Record("OnReward", virtualCurrencyAmount, reason, unit);
    }

    public override void OnSpend(double virtualCurrencyAmount, SpendReason reason, string unit = "")
    {
        Record("OnSpend", virtualCurrencyAmount, reason, unit);
    }

    public override void OnPurchase(string iapId)
    {
        Record("OnPurchase", iapId);
    }

    public override void OnPurchaseSuccess(string iapId)
    {
        Record("OnPurchaseSuccess", iapId);
    }

    public override void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Record("OnPurchase", item, itemNumber, priceInVirtualCurrency);
    }

    public override void OnPurchaseSuccess(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Record("OnPurchaseSuccess", item, itemNumber, priceInVirtualCurrency);
    }

    public override void OnUse(string item, int itemNumber)
    {
        Record("OnUse", item, itemNumber);
    }

    public override void OnBegin(string missionId)
    {
        Record("OnBegin", missionId);
    }

    public override void OnCompleted(string missionId)
    {
        Record("OnCompleted", missionId);
    }

    public override void OnFailed(string missionId, string cause)
    {
        Record("OnFailed", missionId, cause);
    }

    public override void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Record("OnEvent", actionId, string.Join(" ", parameters));
    }

    public override void OnQuit()
    {
        Record("OnQuit");
    }

    public override void OnJoinTournament(string id)
    {
        Record("OnJoinTournament", id);
    }

    public override void OnCompleteTournament(string id)
    {
        Record("OnCompleteTournament", id);
    }

    public override void OnAdPlay(string id)
    {
        Record("OnAdPlay", id);
    }

    public override void OnAdClicked(string id)
    {
        Record("OnAdClicked", id);
    }

    public override void OnAdComplete(string id)
    {
        Record("OnAdComplete", id);
    }

    public override void OnLogin()
    {
        Record("OnLogin");
    }

    public override void OnLogout()
    {
        Record("OnLogout");
    }

    public override void OnShare(string sharePos = "", string platform = "")
    {
        Record("OnShare", sharePos, platform);
    }

    public override void OnSharedSuccess(string sharePos = "", string platform = "")
    {
        Record("OnSharedSuccess", sharePos, platform);
    }

    public override void OnSharedFailed(string sharePos = "", string platform = "")
    {
        Record("OnSharedFailed", sharePos, platform);
    }

    public override void OnBtn(string btnId)
    {
        Record("OnBtn", btnId);
    }

    public override void OnBtnFirstTime(string btnId)
    {
        Record("OnBtnFirstTime", btnId);
    }
}
