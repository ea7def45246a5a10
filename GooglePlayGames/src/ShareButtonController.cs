using UnityEngine;
using UnityEngine.UI;

public class ShareButtonController : MonoBehaviour
{


	public Sprite ios;
	public Sprite android;

	public Image thisSprite;

	// Use this for initialization
	void Start () {
#if UNITY_IOS
		if(ios != null){
			thisSprite.sprite = ios;
		}
#elif UNITY_ANDROID
		if(android != null){
			thisSprite.sprite = android;
		}
#endif
	}
}
