/*
 * Sends purchase requests to the hosting web page and credits the items bought. CallPaidDialog
 * passes article data to a page function. The page reports back through OnOrderSucess or
 * OnOrderFailed. On success the order ID is sent to the server, and the answer is used to credit
 * funds. The component stays disabled until SetPlatformID, and enabling it registers it as
 * PaymentPlatform.Instance.
 */
using ColorGlassesCommon;
using UnityEngine;

// Абстрактная платформа интернет-платежей
public class GenericWeb : PaymentPlatform
{
	private string m_WebPlatformID;
	private readonly string m_OrderInfoAshx = "RequestOrderInfo.ashx";

	public override void CallPaidDialog(DiamondArticle article)
	{
		// Argument order is: article ID, localized fund name plus total count, description, then
		// the count of the first cost fund.
		object[] args = { article.Id, Localization.Get(article.Fund.GetIDAsString()) + " " + (article.TotalCount).ToString(), article.Description, article.Cost.m_FundList[0].Count };
		Application.ExternalCall("SendRequestToPayment", args);
	}
	
	public override string PlatformID { get { return m_WebPlatformID; } }

	#region Unity callbacks

	private void Awake()
	{
		// Disabling in Awake keeps OnEnable from registering this as the payment platform before a
		// platform ID arrives.
		if (enabled)
			enabled = false;
	}

	#endregion

	public void SetPlatformID(string value)
	{
		if (!enabled)
			enabled = true;
		m_WebPlatformID = value;
	}

	private void OnEnable()
	{
		PaymentPlatform.Instance = this;
	}

	public void OnOrderSucess(string textID)
	{
		ConsoleScript.Instance.AddTextToHistoryWindow("OnOrderSucess: " + textID);
		RequestOrderInfo requestOrderInfo = new RequestOrderInfo()
		{
			OrderID = textID,
			PlatformID = m_WebPlatformID,
			PlayerID = GameSaver.Instance.GetPlayerID()
		};
		ServerConnectorScript.GetInstance().SendRequest(requestOrderInfo, m_OrderInfoAshx, ReceiveOrderInfo);
	}

	public void OnOrderFailed(string errorCode)
	{
		ConsoleScript.Instance.AddTextToHistoryWindow("Payment failed. Code: " + errorCode);
	}

	private void ReceiveOrderInfo(string answerText, bool isError)
	{
		ConsoleScript.Instance.AddTextToHistoryWindow("ReceiveOrderInfo: isError " + isError + ". text: " + answerText);
		if (isError)
		{
			ConsoleScript.Instance.AddTextToHistoryWindow(m_OrderInfoAshx + " error: " + answerText);
		}
		else
		{
			GameSaver gameSaver = GameSaver.Instance;
			// The server answer is an OrderInfo serialized to base64.
			OrderInfo orderInfo = ObjectSerializator.LoadFromBase64String<OrderInfo>(answerText);

			CFundI fundI = orderInfo.Fund;
			ConsoleScript.Instance.AddTextToHistoryWindow("Fund: " + fundI.ToString());
			// An order with zero count or zero fund ID is logged but credits nothing.
			if (fundI.Count != 0 && fundI.m_ID != 0)
				gameSaver.ChangeFunds(new CFundsI(fundI), true, FundModReason.Money, orderInfo.Details);
		}
	}
}
