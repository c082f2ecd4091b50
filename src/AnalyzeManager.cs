/*
 * A persistent single instance that sends each analytics event to every Analyzer in its list.
 * Awake keeps the first instance across scene loads and destroys any later copy. Start initialises
 * the analyzers, and quitting calls OnQuit on each. Each public method passes its arguments
 * unchanged to the analyzers in list order. Only OnCompleted catches exceptions for each analyzer;
 * in the other methods, an exception from one analyzer stops the later ones from getting the
 * event. AdsManager reports ad plays, clicks and completions here, using position names as IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnalyzeManager : MonoBehaviour
{
    public static AnalyzeManager inst;

    /// <summary>
    /// Events reach the analyzers in the order of this list.
    /// </summary>
    public List<Analyzer> analyzers = new List<Analyzer>();
    void Awake()
    {
        // inst is set only once, so a second copy loaded with a later scene removes itself and the
        // first copy keeps handling events.
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
            Destroy(this.gameObject);
    }

    void Start()
    {
        // Running this in Start instead of Awake lets the analyzers in the scene finish their own
        // Awake first.
        Init();
    }

    void Init()
    {
        Debug.LogWarning("_____________AnalyzeInit " + analyzers.Count);
        analyzers.ForEach(analyzer=>analyzer.Init());
        
    }

    void OnApplicationQuit()
    {
        // Each analyzer gets a chance to flush or close before the app exits.
        analyzers.ForEach(analyzer => analyzer.OnQuit());
        Debug.Log("OnApplicationQuit");
    }

    public void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        analyzers.ForEach(analyzer => analyzer.OnChargeRequest(orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType));
    }
    public void OnChargeSuccess(string orderId)
    {
        analyzers.ForEach(analyzer => analyzer.OnChargeSuccess(orderId));
    }

    public void OnReward(double virtualCurrencyAmount, RewardReason reason, string unit = "")
    {
        analyzers.ForEach(analyzer => analyzer.OnReward(virtualCurrencyAmount, reason, unit));
    }
    public void OnSpend(double virtualCurrencyAmount, SpendReason reason, string unit = "")
    {
        analyzers.ForEach(analyzer => analyzer.OnSpend(virtualCurrencyAmount, reason, unit));
    }
    public void OnPurchase(string iapId)
    {
        analyzers.ForEach(analyzer => analyzer.OnPurchase(iapId));
    }
    public void OnPurchaseSuccess(string iapId)
    {
        analyzers.ForEach(analyzer => analyzer.OnPurchaseSuccess(iapId));
    }
    public void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        analyzers.ForEach(analyzer => analyzer.OnPurchase(item, itemNumber, priceInVirtualCurrency));
    }
    public void OnPurchaseSuccess(string item, int itemNumber, double priceInVirtualCurrency)
    {
        analyzers.ForEach(analyzer => analyzer.OnPurchaseSuccess(item, itemNumber, priceInVirtualCurrency));
    }

    public void OnUse(string item, int itemNumber)
    {
        analyzers.ForEach(analyzer => analyzer.OnUse(item, itemNumber));
    }

    public void OnBegin(string missionId)
    {
        analyzers.ForEach(analyzer => analyzer.OnBegin(missionId));
    }
    public void OnCompleted(string missionId)
    {
        analyzers.ForEach(analyzer =>
        {
            // Each analyzer is wrapped separately, so one failure does not skip the rest. Only the
            // exception message is logged.
            try
            {
                analyzer.OnCompleted(missionId);
            }catch(Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        });
    }
    public void OnFailed(string missionId, string cause)
    {
        analyzers.ForEach(analyzer => analyzer.OnFailed(missionId, cause));
    }

    /// <summary>
    /// Every analyzer receives the same dictionary instance, so changes one analyzer makes are
    /// visible to the next.
    /// </summary>
    public void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        analyzers.ForEach(analyzer => analyzer.OnEvent(actionId, parameters));
    }

    
    public void OnEvent(string actionId)
    {
        // A new empty dictionary goes to the two-argument overload, so Analyzer.OnEvent(string) is
        // never called from here.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        analyzers.ForEach(analyzer => analyzer.OnEvent(actionId, dic));
    }

    public void OnJoinTournament(string id)
    {
        analyzers.ForEach(analyzer => analyzer.OnJoinTournament(id));
    }
    public void OnCompleteTournament(string id)
    {
        analyzers.ForEach(analyzer => analyzer.OnCompleteTournament(id));
    }

    public void OnAdPlay(string id)
    {
        analyzers.ForEach(analyzer => analyzer.OnAdPlay(id));
    }

    public void OnAdClicked(string id)
    {
        analyzers.ForEach(analyzer => analyzer.OnAdClicked(id));
    }

    public void OnAdComplete(string id)
    {
        analyzers.ForEach(analyzer => analyzer.OnAdComplete(id));
    }

    public void OnLogin()
    {
        analyzers.ForEach(analyzer => analyzer.OnLogin());
    }

    public void OnLogout()
    {
        analyzers.ForEach(analyzer => analyzer.OnLogout());
    }

    /// <summary>
    /// Empty strings stand in for an unknown share position or platform.
    /// </summary>
    public void OnShare(string sharePos = "", string platform = "")
    {
        analyzers.ForEach(analyzer => analyzer.OnShare(sharePos, platform));
    }

    public void OnSharedSuccess(string sharePos = "", string platform = "")
    {
        analyzers.ForEach(analyzer => analyzer.OnSharedSuccess(sharePos, platform));
    }

    public void OnSharedFailed(string sharePos = "", string platform = "")
    {
        analyzers.ForEach(analyzer => analyzer.OnSharedFailed(sharePos, platform));
    }

    public void OnBtnClicked(string btnId)
    {
        // Button clicks are forwarded as OnBtn, and first clicks below as OnBtnFirstTime.
        analyzers.ForEach(analyzer => analyzer.OnBtn(btnId));
    }

    public void OnBtnFirstClicked(string btnId)
    {
        analyzers.ForEach(analyzer => analyzer.OnBtnFirstTime(btnId));
    }
}
