/*
 * Empty MonoBehaviour base that gives every EL_Singleton type one shared non-generic ancestor.
 */
using UnityEngine;
using GameDefine;

public abstract class EL_SingletonBase : MonoBehaviour
{
}
