/*
 * Lets a game object carry a ShopArticle through a public property.
 */
using UnityEngine;

public class ArticleItem : MonoBehaviour
{
	public ShopArticle Article { get; set; }
}
