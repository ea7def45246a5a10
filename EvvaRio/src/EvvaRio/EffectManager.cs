/*
 * Spawns effect prefabs loaded by name from the Resources folder "Effects/" at a world position; a
 * name with no prefab spawns nothing.
 */
using UnityEngine;
using GameDefine;

namespace EvvaRio
{
	public class EffectManager : EL_Singleton<EffectManager>
	{
		const string FILE_PATH = "Effects/";

		public EffectManager()
		{}

	public void	BootEffect( string iName, Vector2 iPos )
		{
		// The screen position is converted to world space through MenuManager's UI camera, and z
		// is then overwritten.
		Camera aCamera = MenuManager.GetInstance().GetUICamera();
		Vector3 aPos = aCamera.ScreenToWorldPoint( new Vector3( iPos.x, iPos.y, 0 ) );
		aPos.z = -499f;

			BootEffect( iName, aPos );
		}

		/// <summary>
		/// エフェクトの起動.
		/// </summary>
		/// <param name="iName">エフェクト名.</param>
		/// <param name="iPos">起動位置.</param>
		public void	BootEffect( string iName, Vector3 iPos )
		{
			GameObject prefab = (GameObject)Resources.Load( FILE_PATH + iName );
			if( prefab == null ){ return; }
			
			Instantiate( prefab, iPos, Quaternion.identity );
		}


		// 初期化.
		protected override void Initialize()
		{
		}
	}
}
