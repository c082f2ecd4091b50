/*
 * Base class whose virtual methods receive each event that AnalyzeManager forwards. Every method
 * here is empty, so a subclass overrides only the events it reports and the rest do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Analyzer : MonoBehaviour
{
    /// <summary>
    /// Called once from AnalyzeManager.Start for each analyzer in its list.
    /// </summary>
    public virtual void Init()
    {

    }
    public virtual void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {

    }
    public virtual void OnChargeSuccess(string orderId)
    {

    }
    public virtual void OnReward(double virtualCurrencyAmount, RewardReason reason, string unit = "")
    {

    }
    public virtual void OnSpend(double virtualCurrencyAmount, SpendReason reason, string unit = "")
    {

    }
    public virtual void OnPurchase(string iapId)
    {

    }
    public virtual void OnPurchaseSuccess(string iapId)
    {

    }
    public virtual void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {

    }
    public virtual void OnPurchaseSuccess(string item, int itemNumber, double priceInVirtualCurrency)
    {

    }

    public virtual void OnUse(string item, int itemNumber)
    {
    }

    public virtual void OnBegin(string missionId)
    {
    }
    /// <summary>
    /// AnalyzeManager catches and logs exceptions thrown here. Exceptions from the other handlers
    /// escape and stop later analyzers from getting that event.
    /// </summary>
    public virtual void OnCompleted(string missionId)
    {
    }
    public virtual void OnFailed(string missionId, string cause)
    {
    }

    public virtual void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
    }
    /// <summary>
    /// AnalyzeManager does not call this overload; its one-argument OnEvent calls the dictionary
    /// overload with an empty dictionary.
    /// </summary>
    public virtual void OnEvent(string actionId)
    {
    }
    /// <summary>
    /// Called from AnalyzeManager.OnApplicationQuit.
    /// </summary>
    public virtual void OnQuit()
    {
    }

    public virtual void OnJoinTournament(string id)
    {
    }
    public virtual void OnCompleteTournament(string id)
    {
    }

    public virtual void OnAdPlay(string id)
    {
    }

    public virtual void OnAdClicked(string id)
    {
    }

    public virtual void OnAdComplete(string id)
    {
    }

    public virtual void OnLogin()
    {
    }

    public virtual void OnLogout()
    {
    }

    public virtual void OnShare(string sharePos = "", string platform = "")
    {

    }

    public virtual void OnSharedSuccess(string sharePos = "", string platform = "")
    {

    }

    public virtual void OnSharedFailed(string sharePos = "", string platform = "")
    {

    }

    /// <summary>
    /// Receives AnalyzeManager.OnBtnClicked, while OnBtnFirstTime receives OnBtnFirstClicked.
    /// </summary>
    public virtual void OnBtn(string btnId)
    {
    }

    public virtual void OnBtnFirstTime(string btnId)
    {
    }
}
