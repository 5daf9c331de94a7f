// Stand-in for Stan's Assets Android in-app billing: every purchase answers unpaid unless a test sets AnswerPaid.
using System;
using UnityEngine;

public class BillingResult
{
    public bool IsSuccess;
    public string Message;
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionProductPurchased;

    // Only a test sets this; nothing in the game or the stand-ins grants a purchase.
    public static bool AnswerPaid;

    public void Purchase(string SKU)
    {
        BillingResult result = new BillingResult();
        result.IsSuccess = AnswerPaid;
        result.Message = AnswerPaid ? "Purchased" : "Purchase cancelled";
        Debug.Log("[Billing] purchase " + SKU + ": " + result.Message);
        if (ActionProductPurchased != null)
            ActionProductPurchased(result);
    }
}
