/*
 * Turns Unity's per-frame touch list into stable per-finger state, held in a fixed pool of
 * TouchState slots that a dictionary looks up by finger ID. Each Update runs three steps in order.
 * It clears every active slot's per-frame flag. It feeds each Input touch to that finger's slot,
 * or to a free slot for a new finger. It then finishes every slot, so a finger that stopped
 * reporting gets one Ended frame and is then released and unmapped. Callers read touches by
 * active-slot order or by finger ID, and LateUpdate boots a touch effect when finger 0 begins in
 * the first active slot.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

public class EL_InputManager : EL_Singleton<EL_InputManager>
{
    // Touch
    public struct Touch
    {
        public int FingerID;
        public TouchPhase Phase;
        public Vector2 Position;
        public Vector2 DeltaPosition;

        public Touch( int iFingerID, TouchPhase iPhase, Vector2 iPosition, Vector2 iDeltaPosition )
        {
            FingerID = iFingerID;
            Phase = iPhase;
            Position = iPosition;
            DeltaPosition = iDeltaPosition;
        }

        public static readonly Touch DEFAULT = new Touch(-1, TouchPhase.Canceled, Vector2.zero, Vector2.zero);
    }
    /// <summary>
    /// Fixed pool size; a new finger that arrives while all 16 slots are touching is ignored.
    /// </summary>
    public const int TOUCH_MAX = 16;

    private const string TOUCH_EFFECT = "Effects/TouchEffect";
    private const string TOUCH_MOVE_EFFECT = "Effects/TouchMoveEffect";
    private const int TOUCH_MOVE_INTERVAL = 10;

    private TouchState[] mTouchStates;
    /// <summary>
    /// Maps finger ID to its slot in mTouchStates and holds only slots that are touching, so its
    /// Count includes a finger in its final Ended frame.
    /// </summary>
    private Dictionary<int, TouchState> mTouchStateMap;

    // タッチ数の表示.
    public int GetTouchCount() { return mTouchStateMap.Count; }

    // 前から取得.
    public bool GetTouch( out Touch oTouch ) { return GetTouch( out oTouch, 0 ); }

    // 取得.
    public bool GetTouch( out Touch oTouch, int iIndex )
    {
        // The index counts only touching slots in array order, not finger IDs: with slots 1 and 2
        // touching, index 1 selects slot 2. If fewer slots are touching than index+1, aIndex ends
        // at TOUCH_MAX and Touch.DEFAULT is returned with false.
        int aIndex = 0;
        for( aIndex =0; aIndex < TOUCH_MAX; ++aIndex )
        {
            if( mTouchStates[ aIndex ].IsTouch() )
            {
                if( iIndex == 0 )
                {
                    break;
                }
                --iIndex;
            }
        }

        if( aIndex < TOUCH_MAX )
        {
            return mTouchStates[ aIndex ].GetTouch( out oTouch );
        }else{
            oTouch = Touch.DEFAULT;
            return false;
        }
    }
    public bool GetTouchFromFingerID( out Touch oTouch, int iFingerID )
    {
        if( mTouchStateMap.ContainsKey( iFingerID ) )
        {
            return mTouchStateMap[ iFingerID ].GetTouch( out oTouch );
        }else{
            oTouch = Touch.DEFAULT;
            return false;
        }
    }

    // 初期化.
    protected override void Initialize()
    {
        mTouchStates = new TouchState[ TOUCH_MAX ];
        mTouchStateMap = new Dictionary<int, TouchState>();
        for( int aIndex = 0; aIndex < TOUCH_MAX; ++aIndex )
        {
            mTouchStates[ aIndex ] = new TouchState();
        }
    }

    // 更新.
    private void Update()
    {
        // 準備.
        foreach( TouchState aTouchState in mTouchStateMap.Values )
        {
            aTouchState.PrepareUpdate();
        }

        // 仕分け.
        Touch aTouch = Touch.DEFAULT;
        for( int aTouchIndex = 0; aTouchIndex < Input.touchCount; ++aTouchIndex )
        {
           UnityEngine.Touch aTouchInput = Input.GetTouch( aTouchIndex );
           aTouch.FingerID = aTouchInput.fingerId;
           aTouch.Phase = aTouchInput.phase;
           aTouch.Position = aTouchInput.position;
           aTouch.DeltaPosition = aTouchInput.deltaPosition;
           UpdateTouch( aTouch );
        }

        // 終了.
        int[] aReleaseIDS = new int[ TOUCH_MAX ];
        // Released IDs are collected first and removed after the loop, because a Dictionary cannot
        // be changed while its Values are enumerated; the map has at most one entry per slot, so
        // TOUCH_MAX entries are enough.
        int   aReleaseIDCount = 0;
        foreach( TouchState aTouchState in mTouchStateMap.Values )
        {
            if( aTouchState.FinishUpdate() == false )
            {
                aReleaseIDS[ aReleaseIDCount ] = aTouchState.GetFingerID();
                ++aReleaseIDCount;
            }
        }

        for( int aFingerIDIndex =0; aFingerIDIndex < aReleaseIDCount; ++aFingerIDIndex )
        {
            mTouchStateMap.Remove( aReleaseIDS[ aFingerIDIndex ] );
        }
    }

    // 遅い更新.
    private void LateUpdate()
    {
        Touch aTouch;
        // LateUpdate runs after every Update, so this reads the current frame's state; only the
        // first touching slot is checked, and only finger 0 starting a touch boots the effect at
        // its screen position.
        if( GetTouch( out aTouch ) )
        {
            if( aTouch.FingerID == 0 )
            {
            Vector2 aPos = aTouch.Position;
                // タッチエフェクト.
                if( aTouch.Phase == TouchPhase.Began )
                {
                    EffectManager.GetInstance().BootEffect( "Touch", aPos );
                }
            }
        }
    }

    // タッチの振り分け.
    private void UpdateTouch( Touch iTouch )
    {
        // A known finger updates its own slot; a new finger takes the first slot that is not
        // touching and is mapped to it.
        if( mTouchStateMap.ContainsKey( iTouch.FingerID ) )
        {
            mTouchStateMap[ iTouch.FingerID ].Update( iTouch );
        }else{
            // 空いている状態に割り当てる.
            for( int aIndex = 0; aIndex < TOUCH_MAX; ++aIndex )
            {
                if( mTouchStates[ aIndex ].IsTouch() == false )
                {
                    mTouchStates[ aIndex ].Update( iTouch );
                    mTouchStateMap.Add( iTouch.FingerID, mTouchStates[ aIndex ] );
                    break;
                }
            }
        }
    }

    //-----------------

    // 状態管理.
    private class TouchState
    {
        public TouchState()
        {
            mIsUpdate = false;
            mIsTouch = false;
            mTouch = Touch.DEFAULT;
        }

        public int GetFingerID() { return mTouch.FingerID; }

        public bool IsTouch(){ return mIsTouch; }

        // 取得.
        public bool GetTouch( out Touch oTouch )
        {
            oTouch = mTouch;
            return mIsTouch;
        }

        // 更新.
        public void PrepareUpdate()
        {
            mIsUpdate = false;
        }

        // 更新.
        public void Update( Touch iTouch )
        {
            // 確定しています.
            if( mIsUpdate == true )
            {
                // Only the first report for a slot in a frame is taken; later ones wait until the
                // next PrepareUpdate.
                return;
            }

            // 開始時.
            if( mIsTouch == false )
            {
                // A new touch always starts as Began with zero delta, whatever phase Input
                // reported.
                mIsTouch = true;
                mTouch = iTouch;
                mTouch.Phase = TouchPhase.Began;
                mTouch.DeltaPosition = Vector2.zero;
            }else{
                // IDが異なる場合は無効.
                if( iTouch.FingerID != mTouch.FingerID )
                {
                    return;
                }

                // タッチ中.
                mTouch.DeltaPosition = iTouch.Position - mTouch.Position;
                // Delta must be taken before Position is overwritten: moving from (10,10) to
                // (15,10) gives (5,0) and Moved, and the same position again gives Stationary.
                mTouch.Position = iTouch.Position;

                // 終了時.
                if( iTouch.Phase == TouchPhase.Ended )
                {
                    mTouch.Phase = TouchPhase.Ended;
               // 移動時.
                }else if( mTouch.DeltaPosition != Vector2.zero )
                {
                   mTouch.Phase = TouchPhase.Moved;
                // 静止時.
                }else{
                    mTouch.Phase = TouchPhase.Stationary;
                }
            }

            mIsUpdate = true;
        }

        // 終了.
        public bool FinishUpdate()
        {
            // 取得できなかった.
            if( mIsUpdate == false && mIsTouch == true )
            {
                // 終了状態だったので消す.
                if( mTouch.Phase == TouchPhase.Ended )
                {
                    // Reached only for a slot not reported this frame: an Ended touch is released
                    // here, while any other phase becomes Ended with zero delta and is kept one
                    // more frame, so callers see an Ended frame before the finger disappears.
                    mIsTouch = false;
                    int aID = mTouch.FingerID;
                    mTouch = Touch.DEFAULT;
                    // The finger ID is kept after the reset because Update reads GetFingerID right
                    // after FinishUpdate returns false, to unmap the slot.
                    mTouch.FingerID = aID;
                }else{
                    // 終了状態に.
                    mTouch.Phase = TouchPhase.Ended;
                    mTouch.DeltaPosition = Vector2.zero;
                }
            }

            return mIsTouch;
        }

        //-----------------
        private bool mIsUpdate;
        private bool mIsTouch;
        private Touch mTouch;
    }
}
