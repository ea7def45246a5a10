/*
 * Terminate removes the loading display by destroying its whole GameObject.
 */
using UnityEngine;

namespace EvvaRio
{
    /// <summary>
    /// ローディング表示
    /// </summary>
    public class UI_Loading : MonoBehaviour
    {
        public void Terminate()
        {
            Destroy(gameObject);
        }
    }
}
