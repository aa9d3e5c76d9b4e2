using UnityEngine;

// Класс для любых платежных платформ. Отвечает за вызов диалога покупки в платежной системе
// и начисление внутиигровых ресурсов игроку.
public abstract class PaymentPlatform : MonoBehaviour
{
	/// <summary>
	/// Set by whichever subclass is enabled. With none set, CallPaidDialogStatic does nothing.
	/// </summary>
	public static PaymentPlatform Instance { get; protected set; }

	public static void CallPaidDialogStatic(DiamondArticle article)
	{
		if (Instance != null)
			Instance.CallPaidDialog(article);
	}

	public abstract void CallPaidDialog(DiamondArticle article);
	public abstract string PlatformID { get; }
}
