/*
 * Holds an inspector-edited list of PoolDetail entries and hands itself to the PoolManager
 * singleton in Awake.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace BraraNex.PoolManager
{
    /** 缓冲池容器 */
    [AddComponentMenu("插件/缓冲池/缓冲池容器")]
    public class PoolContainer : MonoBehaviour
    {
        [LabelText("缓冲池"), ListDrawerSettings(ShowIndexLabels = false, ListElementLabelName = "m_ID")]
        [SerializeField] internal PoolDetail[] m_Items = null;

        internal PoolDetail[] items => m_Items;

        void Awake()
        {
            MSingletonComponent<PoolManager>.Instance.CreatePool(this);
        }

        void Start()
        {
            // Start follows Awake, so the container has already been passed to CreatePool before
            // its GameObject is destroyed.
            Destroy(this.gameObject);
        }
    }
}
