/*
 * Generic singleton component: the instance that is found initializes, survives scene loads and is
 * cached, while any other copy that awakes runs Convert and destroys its GameObject.
 */
using UnityEngine;
using GameDefine;

public abstract class EL_Singleton<T> : EL_SingletonBase where T : EL_Singleton<T> {

	private static T sInstance;
	
	public static T GetInstance()
	{
		// Returns null when no such component is loaded.
		if( sInstance == null )
		{
			sInstance = (T)FindObjectOfType(typeof(T));
		}
		return sInstance;
	}


	private void Awake()
	{
		T aInstance = GetInstance();
		if( aInstance != null &&
			aInstance != (T)this )
		{
			Convert();
			Destroy(gameObject);
		}
		else
		{
			Initialize();
			DontDestroyOnLoad(gameObject);
			sInstance = (T)this;
		}
	}
	
	protected abstract void Initialize();

	// シーン移行する際にコンバートする場合.
	protected virtual void Convert()
	{}
};
